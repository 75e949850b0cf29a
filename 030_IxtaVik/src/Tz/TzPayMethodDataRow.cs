/*
 * Row type tagged with TzTable.PayMethod, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PayMethod )]
    public class TzPayMethodDataRow : TzDataRow {
        public TzPayMethodDataRow() { }
    }
}
