/*
 * Row type tagged with TzTable.Payment, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.Payment )]
    public class TzPaymentDataRow : TzDataRow {
        public TzPaymentDataRow() { }
    }
}
