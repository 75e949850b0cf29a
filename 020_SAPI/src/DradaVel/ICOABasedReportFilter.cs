using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Filter for report printing based on chart of account
    /// </summary>
    [Guid("C05DF7EB-9E01-4E6D-83DC-3B5EF4F3E9A6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOABasedReportFilter : IReportFilter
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
        /// Date from - for comparison
        /// </summary>
        [DispId(3)]
        DateTime PrevDateFrom { get; set; }
        /// <summary>
        /// Date to - for comparison
        /// </summary>
        [DispId(4)]
        DateTime PrevDateUntil { get; set; }
        /// <summary>
        /// Show account code
        /// </summary>
        [DispId(8)]
        bool InclAccountCode { get; set; }
        /// <summary>
        /// Zero balance for groups
        /// </summary>
        [DispId(9)]
        bool InclZeroGroup { get; set; }
        /// <summary>
        /// Print empty report items
        /// </summary>
        [DispId(10)]
        bool InclEmptyItem { get; set; }
        /// <summary>
        /// Zero balance for account
        /// </summary>
        [DispId(11)]
        bool InclZeroAccount { get; set; }
        /// <summary>
        /// Zero balance for counters
        /// </summary>
        [DispId(12)]
        bool InclZeroCounterResult { get; set; }
        /// <summary>
        /// Print invisible items
        /// </summary>
        [DispId(13)]
        bool InclInvisibleItem { get; set; }
        /// <summary>
        /// Present ratio in the percentages
        /// </summary>
        [DispId(14)]
        bool ShowAccPercentage { get; set; }
        /// <summary>
        /// Use balance for previous year
        /// </summary>
        [DispId(15)]
        bool UseForPreviousYear { get; set; }
        /// <summary>
        /// Include inactive accounts
        /// </summary>
        [DispId(16)]
        bool IncludeInactive { get; set; }
        /// <summary>
        /// Print item title for first level
        /// </summary>
        [DispId(17)]
        bool TitleBefore1 { get; set; }
        /// <summary>
        /// Print item title for second level
        /// </summary>
        [DispId(18)]
        bool TitleBefore2 { get; set; }
        /// <summary>
        /// Print item title for third level
        /// </summary>
        [DispId(19)]
        bool TitleBefore3 { get; set; }
        /// <summary>
        /// Print item title for level 4
        /// </summary>
        [DispId(20)]
        bool TitleBefore4 { get; set; }
        /// <summary>
        /// Print item title for level 5
        /// </summary>
        [DispId(21)]
        bool TitleBefore5 { get; set; }
        /// <summary>
        /// Print item footer for first level
        /// </summary>
        [DispId(22)]
        bool TitleAfter1 { get; set; }
        /// <summary>
        /// Print item footer for second level
        /// </summary>
        [DispId(23)]
        bool TitleAfter2 { get; set; }
        /// <summary>
        /// Print item footer for third level
        /// </summary>
        [DispId(24)]
        bool TitleAfter3 { get; set; }
        /// <summary>
        /// Print item footer for level 4
        /// </summary>
        [DispId(25)]
        bool TitleAfter4 { get; set; }
        /// <summary>
        /// Print item footer for level 5
        /// </summary>
        [DispId(26)]
        bool TitleAfter5 { get; set; }
        /// <summary>
        /// ID of the chart of account
        /// </summary>
        int CoaFID { get; set; }
        /// <summary>
        /// Id of chart of account view
        /// </summary>
        int CoaViewFID { get; set; }
        /// <summary>
        /// ID of account area type
        /// </summary>
        int AccAreaFID { get; set; }
        /// <summary>
        /// ID of accounting budget
        /// </summary>
        int BudgetFID { get; set; }
        /// <summary>
        /// Budget date from (first day of month)
        /// </summary>
        DateTime BudgetDateFrom { get; set; }
        /// <summary>
        /// Budget date until (first day of month)
        /// </summary>
        DateTime BudgetDateUntil { get; set; }

    }
}
