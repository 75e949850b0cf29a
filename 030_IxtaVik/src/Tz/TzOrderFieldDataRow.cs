/*
 * Row type tagged with TzTable.OrderField, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.OrderField )]
    public class TzOrderFieldDataRow : TzDataRow {
        public TzOrderFieldDataRow() { }
    }
}
