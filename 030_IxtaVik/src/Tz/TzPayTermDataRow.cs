/*
 * Row type tagged with TzTable.PayTerm, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PayTerm )]
    public class TzPayTermDataRow : TzDataRow {
        public TzPayTermDataRow() { }
    }
}
