using BizBus.Messaging.Obbenix;
using ZenveRa.Constants;
using IxtaVik;
using IxtaVik.Log;
using IxtaVik.TzLog;

namespace JalraRex
{
	internal class TzGLBalanceSheetReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.BalanceSheetReport;

	}
}
