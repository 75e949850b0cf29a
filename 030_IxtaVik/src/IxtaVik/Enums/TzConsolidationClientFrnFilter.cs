namespace IxtaVik
{
	[TzSetupTable(TzTable.ConsolidationClient, true)]
	public enum TzConsolidationClientFrnFilter
	{
		/// <summary>
		/// Master client name
		/// </summary>
		[TzReference("masterClientName", TzConsolidationClientFilter.masterClientGUID, TzClientFilter.name)]
		masterClientName = 0,

		/// <summary>
		/// Child client name
		/// </summary>
		[TzReference("childClientName", TzConsolidationClientFilter.childClientGUID, TzClientFilter.name)]
		childClientName = 1,

        /// <summary>
        /// Child client code
        /// </summary>
        [TzReference("childClientCode", TzConsolidationClientFilter.childClientGUID, TzClientFilter.code)]
        childClientCode = 2,

        /// <summary>
        /// Child client country code
        /// </summary>
        [TzReference("childClientCountryCode", TzConsolidationClientFilter.childClientGUID, TzClientFrnFilter.countryCode)]
        childClientCountryCode = 3,

        /// <summary>
        /// Child client country zip
        /// </summary>
        [TzReference("childClientCountryZip", TzConsolidationClientFilter.childClientGUID, TzClientFilter.zip)]
        childClientCountryZip = 4,

        /// <summary>
        /// Child client country city
        /// </summary>
        [TzReference("childClientCountryCity", TzConsolidationClientFilter.childClientGUID, TzClientFilter.city)]
        childClientCountryCity = 5,

        /// <summary>
        /// Child client country street
        /// </summary>
        [TzReference("childClientCountryStreet", TzConsolidationClientFilter.childClientGUID, TzClientFilter.street)]
        childClientCountryStreet = 6,

		[TzField("isWithError", TzFieldType.True, false)]
		isWithError = 7,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		AccountStructureMismatch = isWithError,
		ChildClientShortName = childClientName,
		ChildClientAddress = childClientCountryStreet,
		ChildClientCity = childClientCountryCity,
		ChildClientCountry = childClientCountryCode,
		ChildClientFulName = childClientName,
		ChildClientZip = childClientCountryZip,
		MasterClientShortName = masterClientName,
		#endregion
    }
}
