using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Filter for report printing - account statment based on cost centre
    /// </summary>
    [Guid("E62B0EFB-B922-4693-8B9F-888AC4CE3243")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementCostCenterReportFilter : IAccountStatementBaseReportFilter, IReportFilter
    {
        /// <summary>
        /// Cost centre code - used for Special=PostingsByCC
        /// </summary>
        [DispId(12)]
        string CostCenterCode { get; set; }
    }
}
