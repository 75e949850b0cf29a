/*
 * Declares report type BalanceSheetWithPYandDiff; filter, data and layout behaviour come entirely
 * from TzOtherCOABasedReport.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzBalanceSheetWithPYandDiffReport : TzOtherCOABasedReport
    {
        internal override IxtaVik.TzReportType Type
        {
            get { return TzReportType.BalanceSheetWithPYandDiff; }
        }
    }
}
