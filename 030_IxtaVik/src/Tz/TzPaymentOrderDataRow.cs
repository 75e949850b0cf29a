/*
 * Row type tagged with TzTable.PaymentOrder, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PaymentOrder )]
    public class TzPaymentOrderDataRow : TzDataRow {
        public TzPaymentOrderDataRow() { }
    }
}
