/*
 * Binds the twelve columns of the StandingOrder table to members 0 to 11 and adds alias names for
 * the spellings callers use. clientFID joins the client filter and currencyFID joins the currency
 * filter, both under TzRemoveConstraint.Auto.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable( TzTable.StandingOrder )]
    public enum TzStandingOrderFilter
    {
        [TzField( "standingOrderID", TzFieldType.Integer1m )]											    standingOrderID,
        [TzField( "clientFID", TzFieldType.Integer1m )]
        [TzJoin( TzClientFilter.clientID, TzRemoveConstraint.Auto )]
        [TzCoincedenceField]                                                                                clientFID,
        [TzField( "orderType", TzFieldType.Integer0 )]													    orderType,
        [TzField( "startDate", TzFieldType.Date )]														    startDate,
        [TzField( "periodicity", TzFieldType.Integer1 )]													periodicity,
        [TzField( "isDebit", TzFieldType.True )]                                                            isDebit,
        [TzField( "amount", TzFieldType.Decimal0 )]														    amount,
        [TzField( "amountFc", TzFieldType.Decimal0 )]													    amountFc,
        [TzField( "exchangeRate", TzFieldType.Decimal1 )]												    exchangeRate,
        [TzField( "currencyFID", TzFieldType.Integer1m )]
        [TzJoin( TzCurrencyFilter.currencyID, TzRemoveConstraint.Auto )]                                    currencyFID,
        [TzField( "recurrence", TzFieldType.Integer1 )]													    recurrence,
        /// <summary>
        /// name is the only column here with a localization key and TzAnonymizedField. Together
        /// with clientFID, it is one of the two TzCoincedenceField columns.
        /// </summary>
        [TzField( "name", TzFieldType.String )]
        [TzLocalization( 510138, "name" )]
        [TzCoincedenceField]
        [TzAnonymizedField]                                                                                 name,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        agencyFID = clientFID,
        /// <summary>
        /// agencyFID, ClientFID and F_ClientID all equal clientFID (1), and F_ID equals
        /// standingOrderID (0), so each alias resolves to the same column as its target.
        /// </summary>
        ClientFID = clientFID,
        F_ClientID = clientFID,
        F_ID = standingOrderID,
    }
}
