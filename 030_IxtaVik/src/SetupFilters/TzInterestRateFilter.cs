using System.Linq;

namespace IxtaVik
{
    [TzSetupTable(TzTable.InterestRate)]
    public enum TzInterestRateFilter
    {
        [TzDescription("InterestRate unique identifier", TzRequieredState.optional)]
        [TzField("interestRateID", TzFieldType.Integer1m)]
        interestRateID,

        [TzDescription("Link to Interest", TzRequieredState.requiered)]
        [TzField("interestFID", TzFieldType.Integer1m)]
        [TzJoin(TzInterestFilter.interestID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        interestFID,

        [TzDescription("Debit Interest Rate", TzRequieredState.optional)]
        [TzField("debitInterest", TzFieldType.Decimal0)]
        [TzCoincedenceField]
        debitInterest,

        [TzDescription("Credit Interest Rate", TzRequieredState.optional)]
        [TzField("creditInterest", TzFieldType.Decimal0)]
        [TzCoincedenceField]
        creditInterest,

        [TzDescription("InterestRate date from", TzRequieredState.requiered)]
        [TzField("fromDate", TzFieldType.Date)]
        [TzCoincedenceField]
        fromDate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        InterestFID = interestFID,
        fid_Interest = interestFID,
        DateFrom = fromDate,
        ID = interestRateID,
        #endregion
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        FromDate = fromDate,
        // Namen, unter denen die Stammdatenseite (015) einen Zinssatz speichert (IntRateID: der Zins, zu dem er gehört)
        IntRateID = interestFID,
        Debit = debitInterest,
        Credit = creditInterest,
    }
}
