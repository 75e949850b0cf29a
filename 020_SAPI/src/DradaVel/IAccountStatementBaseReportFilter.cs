using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Base filter for account statement report printing
    /// </summary>
    [Guid("1e9ca19c-1351-49d9-ba5c-321d65da8c82")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementBaseReportFilter : IReportFilter
    {
        /// <summary>
        /// Date from
        /// </summary>
        [DispId(1)]
        DateTime DateFrom { get; set; }
        /// <summary>
        /// Date to
        /// </summary>
        [DispId(2)]
        DateTime DateUntil { get; set; }
        /// <summary>
        /// Start a new page for every account
        /// </summary>
        [DispId(3)]
        bool NewPagePerAccount { get; set; }
        /// <summary>
        /// Print empty items
        /// </summary>
        [DispId(4)]
        bool IncludeEmptyItem { get; set; }
        /// <summary>
        /// Suppress details
        /// </summary>
        [DispId(5)]
        bool SuppressDetail { get; set; }
        /// <summary>
        /// Suppress invisible items
        /// </summary>
        [DispId(6)]
        bool SuppressInvisible { get; set; }
        /// <summary>
        /// Include inactive accounts
        /// </summary>
        [DispId(7)]
        bool IncludeInactive { get; set; }
        /// <summary>
        /// Use debit/credit presentation
        /// </summary>
        [DispId(8)]
        bool UseDCPresentation { get; set; }
        /// <summary>
        /// Account code from
        /// </summary>
        [DispId(9)]
        string AccCodeFrom { get; set; }
        /// <summary>
        /// Account code to
        /// </summary>
        [DispId(10)]
        string AccCodeTo { get; set; }
        /// <summary>
        /// ID of the chart of account
        /// </summary>
        [DispId(11)]
        int CoaFID { get; set; }
    }
}
