/*
 * Row type tagged with TzTable.PaymentRun, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.PaymentRun )]
    public class TzPaymentRunDataRow : TzDataRow {
        public TzPaymentRunDataRow() { }
    }
}
