/*
 * Adds four columns to the StandingOrderInvoice table that are reached through its foreign keys.
 * clientFID, name and startDate go via standingOrderFID into TzStandingOrderFilter, and
 * fiscalYearFID goes via invoiceFID into TzInvoiceFrnFilter.
 */
namespace IxtaVik
{
    [TzSetupTable( TzTable.StandingOrderInvoice, true )]
    public enum TzStandingOrderInvoiceFrnFilter
    {
        [TzReference( "clientFID", TzStandingOrderInvoiceFilter.standingOrderFID, TzStandingOrderFilter.clientFID )]		                        clientFID = 0,
        [TzReference( "fiscalYearFID", TzStandingOrderInvoiceFilter.invoiceFID, TzInvoiceFrnFilter.fiscalYearFID )]		                            fiscalYearFID = 1,
        [TzReference( "name", TzStandingOrderInvoiceFilter.standingOrderFID, TzStandingOrderFilter.name )]                                          name = 2,
        [TzReference( "startDate", TzStandingOrderInvoiceFilter.standingOrderFID, TzStandingOrderFilter.startDate )]                                startDate = 3,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        /// <summary>
        /// FiscalYear and FiscalYearFID both equal fiscalYearFID (1). The values here are explicit,
        /// so reordering the members leaves them unchanged.
        /// </summary>
        FiscalYear = fiscalYearFID,
        FiscalYearFID = fiscalYearFID,
    }
}
