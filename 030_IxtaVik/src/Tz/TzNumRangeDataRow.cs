/*
 * Row type tagged with TzTable.NumRange, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.NumRange )]
    public class TzNumRangeDataRow : TzDataRow {
        public TzNumRangeDataRow() { }
    }
}
