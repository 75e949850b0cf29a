/*
 * Declares the interest table's three columns: identifier 0, client link 1 joined to the client
 * key, and name 2. Aliases that follow convert to the same values, so a caller's spelling such as
 * FID or InterestName selects the same column.
 */
using System;

namespace IxtaVik
{
    [TzSetupTable(TzTable.Interest)]
    public enum TzInterestFilter
    {
        [TzDescription("Interest unique identifier", TzRequieredState.requiered)]
        [TzField("interestID", TzFieldType.Integer1m)]
        interestID,

        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID,

        [TzDescription("Interest name", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 1, 22)]
        [TzCoincedenceField]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientID = clientFID,
        fid_Client = clientFID,
        ADUserFID = clientFID,
        ClientFID = clientFID,
        /// <summary>
        /// FID and ID both resolve to interestID (0), not to the client link.
        /// </summary>
        FID = interestID,
        ID = interestID,
        InterestName = name,
        #endregion
        // Name, unter dem die Datenansicht des Clients (015 TzInterestDVManager) die Spalte anspricht
        Name = name,
    }
}
