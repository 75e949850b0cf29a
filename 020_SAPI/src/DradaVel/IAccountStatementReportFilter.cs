using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Filter for report printing - account statment based on chart of account view
    /// </summary>
    [Guid("E23401B9-8428-4945-A7B5-21DE1762839C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementReportFilter : IAccountStatementBaseReportFilter, IReportFilter
    {
        /// <summary>
        /// Include postings with non empty cost centre code
        /// </summary>
        [DispId(12)]
        bool IncludeCCPostings { get; set; }
    }
}
