namespace IxtaVik
{
    [TzSetupTable(TzTable.InterestRate, true)]
    public enum TzInterestRateFrnFilter
    {
        [TzReference("clientFID", TzInterestRateFilter.interestFID, TzInterestFilter.clientFID)]
        clientFID,
        [TzReference("name", TzInterestRateFilter.interestFID, TzInterestFilter.name)]
        [TzDescription("Name of interest to which interest rate is linked", TzRequieredState.optional)]
        [TzValidationField]
        name        
    }
}
