/*
 * Simple balance report that turns on its base's ShowOnlyAccounts and CalculateNominalCF switches.
 */
using IxtaVik;

namespace JalraRex
{
	internal class TzGLSimpleBalanceReport : TzGLCOABaseReport
	{
		internal override TzReportType Type => TzReportType.SimpleBalanceReport;

		protected override bool ShowOnlyAccounts => true;

		protected override bool CalculateNominalCF => true;
	}
}
