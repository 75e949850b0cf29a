/*
 * Row type tagged with TzTable.BudgetPeriod, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.BudgetPeriod )]
    public class TzBudgetPeriodDataRow : TzDataRow {
        public TzBudgetPeriodDataRow() { }
    }
}
