/*
 * Lists values a person row takes from its linked party through TzReference on
 * TzPersonFilter.partyFID. It adds three computed flags tied to TzCriteriaFilter members and an
 * obsolete isMale. Aliases give further names, and the last three members get new values of their
 * own.
 */
namespace IxtaVik
{

	/// <summary>
	/// Values are implicit from clientFID = 0 up to isMale = 10.
	/// </summary>
	[TzSetupTable(TzTable.Person, true)]
	public enum TzPersonFrnFilter
	{
		[TzReference("clientFID", TzPersonFilter.partyFID, TzPartyFilter.clientFID)]
		clientFID = 0,

		[TzReference("partyNum", TzPersonFilter.partyFID, TzPartyFilter.partyNum)]
		[TzDescription("Number of party to which person is linked", TzRequieredState.optional)]
		[TzValidationField]
		[TzLocalization(26800, "Party#")]
		partyNum,

		[TzReference("freePartyNum", TzPersonFilter.partyFID, TzPartyFilter.freePartyNum)]
		[TzDescription("Free Number of party to which person is linked", TzRequieredState.optional)]
		[TzValidationField]
		[TzLocalization(26840, "Free#")]
		freePartyNum,

		[TzReference("partyName", TzPersonFilter.partyFID, TzPartyFilter.name)]
		partyName,

		[TzReference("partyShortName", TzPersonFilter.partyFID, TzPartyFilter.shortName)]
		partyShortName,

		[TzReference("isPrivate", TzPersonFilter.partyFID, TzPartyFilter.isPrivate)]
		isPrivate,

		[TzReference("remarks", TzPersonFilter.partyFID, TzPartyFilter.remarks)]
		remarks,

		[TzField("isHaveParty", TzFieldType.False, TzCriteriaFilter.personIsHaveParty)]
		isHaveParty,

		[TzField("isHaveDebtor", TzFieldType.False, TzCriteriaFilter.personIsHaveDebtor)]
		isHaveDebtor,

		[TzField("isHaveCreditor", TzFieldType.False, TzCriteriaFilter.personIsHaveCreditor)]
		isHaveCreditor,

		/// <summary>
		/// Although obsolete, isMale is still the base for the values of the last three members.
		/// </summary>
		[System.Obsolete()]
		[TzField("isMale", TzFieldType.False, false)]
		isMale,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		NameParty = partyName,
		CodeParty = partyNum,
		AdrNr = partyNum,
		// Import des Servers (009 TzPersonManager): Person mit Partei, Debitor, Kreditor
		PersonDefault = isHaveParty,
		/// <summary>
		/// DebitorDefault and CreditorDefault alias isHaveDebtor (8) and isHaveCreditor (9).
		/// </summary>
		DebitorDefault = isHaveDebtor,
		CreditorDefault = isHaveCreditor,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Adr_ID = partyNum,
		Fremd_Person = partyNum,
		// ohne Gegenstück in Obbenix (neue Bedeutung): neue Werte nach dem letzten
		PersonID = isMale + 1,
		/// <summary>
		/// PersonID, BirthName and MarriedName are 11, 12 and 13, new values after isMale, and
		/// carry no attributes. A member added after isMale would take 11 and collide with
		/// PersonID.
		/// </summary>
		BirthName = isMale + 2,
		MarriedName = isMale + 3,
		#endregion
	}
}
