/*
 * Row type tagged with TzTable.PaymentOrderDetail, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PaymentOrderDetail )]
    public class TzPaymentOrderDetailDataRow : TzDataRow {
        public TzPaymentOrderDetailDataRow() { }
    }
}
