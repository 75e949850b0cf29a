/*
 * Row type tagged with TzTable.InvoiceBalance that can be built empty or from a System.Data
 * DataRow.
 */
using System.Data;

namespace IxtaVik {
    [TzTableName( TzTable.InvoiceBalance )]
    public class TzInvoiceBalanceDataRow : TzDataRow {
        public TzInvoiceBalanceDataRow() { }
        public TzInvoiceBalanceDataRow( DataRow dr ) : base( dr ) { }
    }
}
