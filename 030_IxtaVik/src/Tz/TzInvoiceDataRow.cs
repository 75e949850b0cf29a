/*
 * Row of the invoice table whose Discount is discountPercent of the foreign-currency balance, so a
 * balance of 200 at 2 percent gives 4.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.Invoice )]
    public class TzInvoiceDataRow : TzDataRow {
        public decimal Discount {
            get {
                // A negative balance counts as 0 unless paymentAccountFID is -1 and
                // autoDiscountCreditNote is set; in that case a balance of -100 at 2 percent gives
                // -2.
                return ((( this[ TzInvoiceFrnFilter.balanceFC ].DecimalValue < 0 
                           && (this[ TzInvoiceFilter.paymentAccountFID ].IntValue != -1 || !this[ TzInvoiceFrnFilter.autoDiscountCreditNote ].BooleanValue )) ? 0 : this[ TzInvoiceFrnFilter.balanceFC ].DecimalValue)
                         * this[ TzInvoiceFrnFilter.discountPercent ].DecimalValue / 100);
            }
        }

        public TzInvoiceDataRow() { }
        public TzInvoiceDataRow( DataRow dr ) : base( dr ) { }
    }
}
