/*
 * Converts invoices in both directions between the accounting DataSet form and InvoiceMsgDto
 * messages. FromDataSet reads the "Invoice" and "Posting" tables. It attaches the posting rows
 * stored under each invoice's Guid as that invoice's positions and stamps every message with the
 * given tenant. ToDataSet goes the other way for a single invoice: it builds an invoice table, and
 * adds a transaction table and a posting table only when there are positions. Dates are Unix epoch
 * values on the message side and DateTime values in the rows.
 */
using IxteRio.Messaging.Obbenix;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Data;
using IxtaVik;

namespace JalraRex.BizBus.Mappers
{
    public static class InvoiceMapper
    {
        public static List<InvoiceMsgDto> FromDataSet(DataSet ds, string tenantGuid)
        {
            List<InvoiceMsgDto> invoices = new List<InvoiceMsgDto>();
            // Postings are indexed once up front, so each invoice below needs only a dictionary
            // lookup. The key is each posting's TzPostingFilter.Guid column, which is matched
            // against the invoice row's Guid.
            IDictionary<Guid, List<TzDataRow>> postingsByInvoiceGuid = DataTableHelper.ToDictionary<Guid>(ds.Tables["Posting"], TzPostingFilter.Guid);

            foreach (TzDataRow invoiceRow in new TzDataTable(ds.Tables["Invoice"]).Rows)
            {
                // An invoice with no matching postings gets an empty list, so its InvoicePositions
                // becomes an empty array rather than null, and no exception is thrown.
                if (!postingsByInvoiceGuid.TryGetValue(invoiceRow.Guid, out List<TzDataRow> postingRows)) postingRows = new List<TzDataRow>();

                // Only AmountInTransCurrency and AmountVat are read for each position, although
                // ToDataSet also fills their twin columns. The invoice number comes from the
                // JournalAccountCode column.
                invoices.Add(new InvoiceMsgDto
                {
                    TenantGuid = tenantGuid,
                    CustomerNumber = invoiceRow[TzInvoiceFrnFilter.partyNum].StringTrimValue,
                    InvoiceDate = invoiceRow[TzInvoiceFilter.Date].DateValue.ToUnixEpoch(),
                    InvoiceDueDate = invoiceRow[TzInvoiceFilter.DueDate].DateValue.ToUnixEpoch(),
                    InvoiceNumber = invoiceRow[TzInvoiceFilter.JournalAccountCode].StringTrimValue,
                    InvoiceText = invoiceRow[TzInvoiceFilter.DescrString].StringTrimValue,
                    InvoiceTotal = invoiceRow[TzInvoiceFilter.AmountIncVat].DecimalValue,
                    PaymentTermCode = invoiceRow[TzInvoiceFrnFilter.PaytermNumber].StringTrimValue,
                    PayMethodName = invoiceRow[TzInvoiceFrnFilter.PaymethodDescr].StringTrimValue,
                    PayslipCode = invoiceRow[TzInvoiceFilter.PayslipCode].StringTrimValue,
                    InvoicePositions = postingRows.Select(p => new InvoicePositionMsgDto
                    {
                        AmountExVat = p[TzPostingFilter.AmountInTransCurrency].DecimalValue,
                        VatAmount = p[TzPostingFilter.AmountVat].DecimalValue,
                        IsDebit = p[TzPostingFilter.BooleanDebit].BooleanValue,
                        PostingAccountNumber = p[TzPostingFrnFilter.GlAccountCode].StringTrimValue,
                        PostingText = p[TzPostingFilter.DescrString].StringTrimValue,
                        VatCode = p[TzPostingFrnFilter.VatCode].StringTrimValue,
                        IsInclusive = p[TzPostingFilter.BooleanAmountInclVat].BooleanValue
                    }).ToArray()
                });
            }

            return invoices;
        }
        
        /// <summary>
        /// Tables are added in the order invoice, transaction, posting. With null or empty
        /// InvoicePositions, the result holds only the invoice table.
        /// </summary>
        public static DataSet ToDataSet(InvoiceMsgDto invoice)
        {
            DataSet ds = new DataSet();

            TzDataRow invoiceRow = new TzDataRow(TzTable.InvoiceOther);
            invoiceRow[TzInvoiceFrnFilter.partyNum].Value = invoice.CustomerNumber;
            invoiceRow[TzInvoiceFilter.Date].Value = invoice.InvoiceDate.ToDateTime();
            invoiceRow[TzInvoiceFilter.DueDate].Value = invoice.InvoiceDueDate.ToDateTime();
            invoiceRow[TzInvoiceFilter.JournalAccountCode].Value = invoice.InvoiceNumber;
            invoiceRow[TzInvoiceFilter.DescrString].Value = invoice.InvoiceText;
            invoiceRow[TzInvoiceFilter.AmountIncVat].Value = invoice.InvoiceTotal;
            invoiceRow[TzInvoiceFrnFilter.PaytermNumber].Value = invoice.PaymentTermCode;
            invoiceRow[TzInvoiceFrnFilter.PaymethodDescr].Value = invoice.PayMethodName;
            invoiceRow[TzInvoiceFilter.PayslipCode].Value = invoice.PayslipCode;
            // BooleanPrint is set to the fixed value 2 for every exported invoice, whatever the
            // message contains.
            invoiceRow[TzInvoiceFilter.BooleanPrint].Value = 2;

            ds.Tables.Add(invoiceRow.ExportToFullDataTable());

            if (invoice.InvoicePositions != null && invoice.InvoicePositions.Length > 0)
            {
                TzDataRow transactionRow = new TzDataRow(TzTable.Transaction);
                transactionRow[TzTransactionFilter.Date].Value = invoice.InvoiceDate.ToDateTime();
                // The transaction row carries only the invoice date and a fixed
                // BooleanSplitDebitCredit of 3; the amounts live on the posting rows.
                transactionRow[TzTransactionFilter.BooleanSplitDebitCredit].Value = 3;

                ds.Tables.Add(transactionRow.ExportToFullDataTable());

                TzDataTable postingTable = new TzDataTable(TzTable.Posting);

                foreach (InvoicePositionMsgDto position in invoice.InvoicePositions)
                {
                    TzDataRow postingRow = postingTable.AddNewRow();
                    // AmountExVat goes into both AmountInTransCurrency and AmountTransCurrency,
                    // and VatAmount into both AmountVat and AmountVatInTransCurrency. For example,
                    // a position of 100 ex VAT with 21 VAT fills 100, 100, 21, 21.
                    postingRow[TzPostingFilter.AmountInTransCurrency].Value = position.AmountExVat;
                    postingRow[TzPostingFilter.AmountTransCurrency].Value = position.AmountExVat;
                    postingRow[TzPostingFilter.BooleanDebit].Value = position.IsDebit;
                    postingRow[TzPostingFilter.DescrString].Value = position.PostingText;
                    postingRow[TzPostingFilter.AmountVat].Value = position.VatAmount;
                    postingRow[TzPostingFilter.AmountVatInTransCurrency].Value = position.VatAmount;
                    postingRow[TzPostingFrnFilter.VatCode].Value = position.VatCode;
                    postingRow[TzPostingFrnFilter.GlAccountCode].Value = position.PostingAccountNumber;
                    postingRow[TzPostingFilter.BooleanAmountInclVat].Value = position.IsInclusive;
                }

                // The posting table is exported only after all of its rows are filled, so it lands
                // after the transaction table in ds.
                postingTable.ExportToDataSet(ds);
            }

            return ds;
        }
    }
}
