/*
 * Declares the values an interest rate reaches through its interestFID link: the client and the
 * name of the linked interest, numbered 0 and 1.
 */
namespace IxtaVik
{
    [TzSetupTable(TzTable.InterestRate, true)]
    public enum TzInterestRateFrnFilter
    {
        [TzReference("clientFID", TzInterestRateFilter.interestFID, TzInterestFilter.clientFID)]
        clientFID,
        /// <summary>
        /// name is the only member here with a description and a validation marker.
        /// </summary>
        [TzReference("name", TzInterestRateFilter.interestFID, TzInterestFilter.name)]
        [TzDescription("Name of interest to which interest rate is linked", TzRequieredState.optional)]
        [TzValidationField]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        ClientID = clientFID,
        CompanyFID = clientFID,
        #endregion
    }
}
