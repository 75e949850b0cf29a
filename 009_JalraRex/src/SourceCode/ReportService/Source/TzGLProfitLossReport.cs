using BizBus.Messaging.Obbenix;
using ZenveRa.Constants;
using IxtaVik;
using IxtaVik.Log;
using IxtaVik.TzLog;

namespace JalraRex
{
	internal class TzGLProfitLossReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.ProfitLossReport;
	}
}
