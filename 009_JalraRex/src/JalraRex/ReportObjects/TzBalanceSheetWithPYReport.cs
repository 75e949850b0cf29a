/*
 * Declares report type BalanceSheetWithPY; all other behaviour is inherited from
 * TzOtherCOABasedReport.
 */
using IxtaVik;

namespace JalraRex
{
    internal class TzBalanceSheetWithPYReport : TzOtherCOABasedReport
    {
		internal override IxtaVik.TzReportType Type
		{
			get { return TzReportType.BalanceSheetWithPY; }
        }
    }
}
