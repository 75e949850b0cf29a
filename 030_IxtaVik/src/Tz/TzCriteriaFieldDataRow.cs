/*
 * Row type tagged with TzTable.CriteriaField, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.CriteriaField )]
    public class TzCriteriaFieldDataRow : TzDataRow {
        public TzCriteriaFieldDataRow() { }
    }
}
