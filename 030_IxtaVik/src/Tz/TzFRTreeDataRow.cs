/*
 * Row type tagged with TzTable.FRTree, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.FRTree )]
    public class TzFRTreeDataRow : TzDataRow {
        public TzFRTreeDataRow() { }
    }
}
