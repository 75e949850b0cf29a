/*
 * Row type tagged with TzTable.PaymentOrderInvoice, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PaymentOrderInvoice )]
    public class TzPaymentOrderInvoiceDataRow : TzDataRow {
        public TzPaymentOrderInvoiceDataRow() { }
    }
}
