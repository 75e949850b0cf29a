using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Filter for report printing - account statment based on chart of account view and budget
    /// </summary>
    [Guid("B1B74872-3B17-4EBE-9C04-BFBFBD4EDE2C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementBudgetReportFilter : IAccountStatementBaseReportFilter, IReportFilter
    {
        /// <summary>
        /// Budget ID - when SeparateByBudget is TRUE
        /// </summary>
        [DispId(12)]
        int BudgetFID { get; set; }
    }
}
