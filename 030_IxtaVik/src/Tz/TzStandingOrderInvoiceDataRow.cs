/*
 * Row type tagged with TzTable.StandingOrderInvoice, with only a parameterless constructor.
 */
namespace IxtaVik {
    [TzTableName( TzTable.StandingOrderInvoice )]
    public class TzStandingOrderInvoiceDataRow : TzDataRow {
        public TzStandingOrderInvoiceDataRow() { }
    }
}
