/*
 * Profit and loss report; all behaviour comes from its base class.
 */
using IxtaVik;

namespace JalraRex
{
	internal class TzGLProfitLossReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.ProfitLossReport;
	}
}
