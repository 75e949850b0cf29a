/*
 * Chart-of-accounts report type built on the shared base, with amounts switched off.
 */
namespace JalraRex
{
    using IxtaVik;
    internal class TzCOAReport : TzCOABaseReport
    {
        internal override TzReportType Type => TzReportType.ChartOfAccounts;

        protected override bool WithAmounts => false;
    }
}
