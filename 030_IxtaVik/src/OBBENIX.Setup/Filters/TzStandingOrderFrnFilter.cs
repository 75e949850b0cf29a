/*
 * Second mapping of the StandingOrder table, flagged true, holding one field, hasInvoices, tied to
 * a criteria filter.
 */
namespace IxtaVik
{
    [TzSetupTable( TzTable.StandingOrder, true )]
    public enum TzStandingOrderFrnFilter
    {
        [TzField( "hasInvoices", TzFieldType.False, TzCriteriaFilter.standingOrder_hasInvoices )]           hasInvoices = 0
    }
}
