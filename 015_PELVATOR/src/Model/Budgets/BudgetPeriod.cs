/*
 * Holds one budget amount for a single period date, optionally tied to an account and a cost
 * center. Budget keeps a list of these, and BudgetDataSetMapper writes each one as a child row.
 */
using Obbenix.Core.Migration.Model.Coas;
using System;

namespace Obbenix.Core.Migration.Model.Budgets
{
    public class BudgetPeriod
    {
        public BudgetPeriod(decimal amount, DateTime periodDate, Account account = null, CostCenter costCenter = null)
        {
            Amount = amount;
            PeriodDate = periodDate;
            Account = account;
            CostCenter = costCenter;
        }

        public decimal Amount { get; }
        public DateTime PeriodDate { get; }

        public Account Account { get; }
        public CostCenter CostCenter { get; }
    }
}
