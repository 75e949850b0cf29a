using System;

namespace IxtaVik
{
	[TzSetupTable(TzTable.Country)]
	public enum TzCountryFilter
	{
		// countryID
		[TzField("countryID", TzFieldType.Integer1m)]
		[TzDescription("Country unique identifier", TzRequieredState.requiered)]
		countryID = 0,
		// link to client
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		[TzDescription("Link to Client", TzRequieredState.optional)]
		clientFID = 1,
		// code
		[TzField("code", TzFieldType.String, 1, 3)]
		[TzDescription("Country code", TzRequieredState.requiered)]
		[TzCoincedenceField]
		[TzLocalization(6400, "code", null)]
		code = 2,
		// name - не информативно! Может совпадать
		[TzField("name", TzFieldType.String, 1, 30)]
		[TzDescription("Country name", TzRequieredState.optional)]
		name = 3,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ID = countryID,
		ClientFID = clientFID,
		ClientGUID = clientFID,
		Country = countryID,
		LetterCode1 = code,
		cyID = countryID,
		ftText = name,
		Client = clientFID,
		ClientID = clientFID,
		CountryID = countryID,
		ISOCode = code,
		clientID = clientFID,
		cyCode = code,
		ftFGuid = clientFID,
		ftValue = countryID,
		isoCode = code,
		tzID = countryID,
		tzISOCode = code,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Catalog = code,
		CtryId = code,
		#endregion,

		// Namen aus den Stammdaten-Listen und dem Parteifenster (015)
		cyFID = countryID,
		cyName = name,
		ts_Code = code,
		ts_CountryCode = code,
		// Spaltennamen der Sage-Migration (015 Target-Mapper)
		Code = code,
		Name = name,
	}
}
