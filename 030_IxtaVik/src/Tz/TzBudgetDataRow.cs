/*
 * Row type tagged with TzTable.Budget; ToString returns the StringTrimValue of its name entry.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Budget )]
    public class TzBudgetDataRow : TzDataRow {
        public override string ToString() {
            return this[ TzBudgetFilter.name ].StringTrimValue;
        }

        public TzBudgetDataRow() { }
    }
}
