/*
 * Row type tagged with TzTable.PaymentOrderTransaction, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PaymentOrderTransaction )]
    public class TzPaymentOrderTransactionDataRow : TzDataRow {
        public TzPaymentOrderTransactionDataRow() { }
    }
}
