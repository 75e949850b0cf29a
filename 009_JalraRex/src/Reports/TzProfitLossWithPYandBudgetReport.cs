/*
 * Selects the profit-and-loss-with-prior-year-and-budget report type and answers false to the base
 * report's ResetBudget query.
 */
using System;

namespace JalraRex
{
    class TzProfitLossWithPYandBudgetReport : TzGLCOABaseReport
    {
        internal override IxtaVik.TzReportType Type { get { return IxtaVik.TzReportType.rptProfitLossWithPYandBudg; } }
        protected override bool ResetBudget { get { return false; } }
    }
}
