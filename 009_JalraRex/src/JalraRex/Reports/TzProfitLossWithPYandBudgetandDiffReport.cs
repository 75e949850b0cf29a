/*
 * Selects the profit and loss report type on the shared chart-of-accounts based report and
 * switches the budget reset off.
 */
using System;

using JalraRex;
using IxtaVik;

namespace JalraRex
{
    internal class TzProfitLossWithPYandBudgetandDiffReport : TzOtherCOABasedReport
    {
        #region Internal Properties

        internal override TzReportType Type => TzReportType.ProfitLossWithPYandBudgetandDiff;

        protected override bool ResetBudget => false;

        #endregion Internal Properties
    }
}
