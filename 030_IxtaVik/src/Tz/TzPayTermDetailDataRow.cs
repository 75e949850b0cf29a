/*
 * Row type tagged with TzTable.PayTermDetail, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PayTermDetail )]
    public class TzPayTermDetailDataRow : TzDataRow {
        public TzPayTermDetailDataRow() { }
    }
}
