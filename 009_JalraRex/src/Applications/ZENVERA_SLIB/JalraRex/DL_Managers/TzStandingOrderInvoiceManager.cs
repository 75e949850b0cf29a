/*
 * Imports links between standing orders and invoices by remapping the standing order's int id and
 * the invoice's Guid to their target database ids; a missing mapping fails the row with an error
 * naming which reference was not found.
 */
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzStandingOrderInvoiceManager : TzTableManager
    {
        #region TzDataLink Members

        internal override TzTable TableEnum
        {
            get { return TzTable.StandingOrderInvoice; }
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            int orderID = row[TzStandingOrderInvoiceFilter.StandingOrderFID].IntValue;
            int dbOrderID = -1;
            if (!parent.FindID(TzTable.StandingOrder, orderID, ref dbOrderID))
                return TzCommandError.StandingOrderInvoiceWrongStandingOrderFID;

            // The standing order id is written before the invoice lookup, so a failed invoice
            // leaves the row half remapped.
            row[TzStandingOrderInvoiceFilter.StandingOrderFID].Value = dbOrderID;

            System.Guid invoice = row[TzStandingOrderInvoiceFilter.InvoiceFID].GuidValue;
            System.Guid dbInvoice = System.Guid.Empty;
            if (!parent.FindID(TzTable.Invoice, invoice, ref dbInvoice))
                return TzCommandError.StandingOrderInvoiceWrongInvoiceFID;

            row[TzStandingOrderInvoiceFilter.InvoiceFID].Value = dbInvoice;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
        {
            // Only the AllClients kind is limited to the current fiscal year; other kinds add no
            // filter here.
            if (parent.ExportKind == TzExportKind.AllClients)
                criteria.Add(TzStandingOrderInvoiceFrnFilter.FiscalYearFID, TzSQLOperator.EqualTo, parent.fiscalYearID, true);
            return base.PrepareExportCriteria(criteria);
        }
        #endregion TzDataLink Members
    }
}
