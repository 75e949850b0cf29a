/*
 * Declares invoice balance values read through linked rows: client and fiscal year through
 * invoiceFID, and document date through transactionFID; ClientFID and FiscalYear alias the first
 * two.
 */
namespace IxtaVik
{
    [TzSetupTable(TzTable.InvoiceBalance, true)]
    public enum TzInvoiceBalanceFrnFilter
    {
        [TzReference("clientFID", TzInvoiceBalanceFilter.invoiceFID, TzInvoiceFilter.clientFID)]
        clientFID,
        [TzReference("invoiceFiscalYearFID", TzInvoiceBalanceFilter.invoiceFID, TzInvoiceFrnFilter.fiscalYearFID)]
        invoiceFiscalYearFID,
        [TzReference("docDate", TzInvoiceBalanceFilter.transactionFID, TzTransactionFilter.docDate)]
        docDate,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        FiscalYear = invoiceFiscalYearFID,
    }
}
