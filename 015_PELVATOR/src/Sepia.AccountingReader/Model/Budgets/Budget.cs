/*
 * A named budget for one fiscal year with an optional comment and its period amounts. A null
 * period list becomes an empty one, and only Name can be reassigned afterwards.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Budgets
{
    public class Budget
    {
        public Budget(string name, string comment, FiscalYear fiscalYear, List<BudgetPeriod> budgetPeriods = null)
        {
            Name = name;
            Comment = comment;
            FiscalYear = fiscalYear;
            BudgetPeriods = budgetPeriods ?? new List<BudgetPeriod>();
        }

        public string Name { get; set; }
        public string Comment { get; }

        public FiscalYear FiscalYear { get; }
        public List<BudgetPeriod> BudgetPeriods { get; }
    }
}
