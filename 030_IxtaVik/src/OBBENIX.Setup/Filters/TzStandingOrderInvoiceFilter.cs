/*
 * Maps the link table that pairs standing orders with invoices. standingOrderFID is an integer
 * joined to TzStandingOrderFilter.standingOrderID, and invoiceFID is a Guid joined to
 * TzInvoiceFilter.invoiceID; both are marked TzCoincedenceField.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable( TzTable.StandingOrderInvoice )]
    public enum TzStandingOrderInvoiceFilter
    {
        [TzField( "standingOrderInvoiceID", TzFieldType.Integer1m )]											standingOrderInvoiceID,
        [TzField( "standingOrderFID", TzFieldType.Integer1m )]
        [TzJoin( TzStandingOrderFilter.standingOrderID, TzRemoveConstraint.Auto )]
        [TzCoincedenceField]                                                                                standingOrderFID,
        /// <summary>
        /// Unlike every other join in these files, invoiceFID uses TzRemoveConstraint.Abort rather
        /// than Auto.
        /// </summary>
        [TzField( "invoiceFID", TzFieldType.Guid )]
        [TzJoin( TzInvoiceFilter.invoiceID, TzRemoveConstraint.Abort )]
        [TzCoincedenceField]                                                                                invoiceFID,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        InvoiceFID = invoiceFID,
        StandingOrderFID = standingOrderFID,
    }
}
