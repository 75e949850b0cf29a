using BizBus.Messaging.Obbenix;
using ZenveRa.Constants;
using IxtaVik;
using IxtaVik.Log;
using IxtaVik.TzLog;

namespace JalraRex
{
	internal class TzGLSimpleBalanceReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.SimpleBalanceReport;

		protected override bool ShowOnlyAccounts => true;

		protected override bool CalculateNominalCF => true;
	}
}
