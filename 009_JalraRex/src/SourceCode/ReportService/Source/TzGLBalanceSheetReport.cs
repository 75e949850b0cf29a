/*
 * Balance sheet report; it inherits all behaviour and only sets its type.
 */
using IxtaVik;

namespace JalraRex
{
	internal class TzGLBalanceSheetReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.BalanceSheetReport;

	}
}
