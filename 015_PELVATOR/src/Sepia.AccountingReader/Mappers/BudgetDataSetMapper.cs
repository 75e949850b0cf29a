/*
 * Exports budgets as parent rows in the Budget table and their periods as child rows in
 * BudgetPeriod. GetModel and GetChild choose the parent and child collections, and the two map
 * methods fill each row.
 */
using System.Collections.Generic;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Budgets;
using Obbenix.Core.Migration.Target.Mappers;
using IxtaVik;

namespace Obbenix.Core.Migration.Mappers
{
    public class BudgetDataSetMapper : ChildTableDataSetMapper<Budget, BudgetPeriod>
    {
        public const string TABLE = "Budget";
        public const string ID = "budgetID";

        protected override TzTable TableEnum => TzTable.Budget;

        protected override TzTable ChildTableEnum => TzTable.BudgetPeriod;

        protected override IEnumerable<Budget> GetModel(ModelData model)
        {
            return model.Budgets;
        }

        protected override IEnumerable<BudgetPeriod> GetChild(Budget item)
        {
            return item.BudgetPeriods;
        }

        protected override void MapItem(Budget item, TzDataRow row, IIdentityManager identityManager)
        {
            row[TzBudgetFilter.Name].Value = item.Name;
            row[TzBudgetFilter.Comment].Value = item.Comment;
            // The fiscal year is stored as its identity-manager id, not as dates.
            row[TzBudgetFilter.FiscalYearID].Value = identityManager.GetIntId(item.FiscalYear);
        }

        protected override void MapChildItem(Budget item, BudgetPeriod childItem, TzDataRow row, IIdentityManager identityManager)
        {
            row[TzBudgetPeriodFilter.Amount].Value = childItem.Amount;
            row[TzBudgetPeriodFilter.PeriodDate].Value = childItem.PeriodDate;
            // A BudgetPeriod's account and cost center are optional, so these ids are whatever
            // GetIntId returns for a null reference.
            row[TzBudgetPeriodFilter.AccountID].Value = identityManager.GetIntId(childItem.Account);
            row[TzBudgetPeriodFilter.CostCenterID].Value = identityManager.GetIntId(childItem.CostCenter);
            // The parent budget is passed in so that each period row can carry its budget's id as
            // the link back to the Budget row.
            row[TzBudgetPeriodFilter.BudgetID].Value = identityManager.GetIntId(item);
        }
    }
}
