/*
 * Row type tagged with TzTable.Interest, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Interest )]
    public class TzInterestDataRow : TzDataRow {
        public TzInterestDataRow() { }
    }
}
