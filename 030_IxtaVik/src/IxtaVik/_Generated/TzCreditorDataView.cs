
/*
 * Describes the columns of a creditor data view as an int enum. Each of the members 0 to 40 points
 * through TzItem at a column of TzPartyFilter or TzPartyFrnFilter, and further attributes declare
 * how that column takes part in selection, criteria and ordering. These attributes only take
 * effect when other code reads them by reflection over the enum fields. After the attributed
 * members come aliases that reuse the same numbers, so once converted to a value an alias and its
 * target are the same.
 */
namespace IxtaVik
{
	/// <summary>
	/// Values are written out explicitly and run 0 to 40 without gaps. The aliases below name
	/// members, not numbers, so they keep pointing at the same column if a value changes.
	/// </summary>
	public enum TzCreditorDataView
	{
		/// <summary>
		/// partyID and every other member using the three-argument TzSelectField form pass -1 as
		/// the last argument. The two-argument form numbers its members 0 to 27, each number used
		/// once. partyID has neither a criteria nor an order attribute.
		/// </summary>
		[TzItem(TzPartyFilter.partyID)]
		[TzSelectField(true,false,  -1)]
		partyID = 0,

		/// <summary>
		/// partyNum, isHaveDebtor, isHaveCreditor, isPrivate, language, creditorFreeCode and
		/// hasWarning use TzCriteriaField. The other criteria columns use TzTextCriteria, and all
		/// of them pass TzFilterDependentType.Client.
		/// </summary>
		[TzItem(TzPartyFilter.partyNum)]
		[TzSelectField(true,0)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField()]
		partyNum = 1,

		[TzItem(TzPartyFilter.freePartyNum)]
		[TzSelectField(true,1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		freePartyNum = 2,

		/// <summary>
		/// shortName is the only member whose TzOrderField passes arguments, both true; every other
		/// order attribute is empty.
		/// </summary>
		[TzItem(TzPartyFilter.shortName)]
		[TzSelectField(true,2)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField(true, true)]
		shortName = 3,

		[TzItem(TzPartyFilter.name)]
		[TzSelectField(true,3)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		name = 4,

		[TzItem(TzPartyFilter.address1)]
		[TzSelectField(true,4)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		address1 = 5,

		/// <summary>
		/// country, isHaveDebtor, isHaveCreditor, language, ourCustomerNum, userName, the person
		/// columns, creditorFreeCode and hasWarning take their TzItem from TzPartyFrnFilter; the
		/// rest point at TzPartyFilter.
		/// </summary>
		[TzItem(TzPartyFrnFilter.country)]
		[TzSelectField(true,5)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		country = 6,

		[TzItem(TzPartyFilter.zip)]
		[TzSelectField(true,6)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		zip = 7,

		[TzItem(TzPartyFilter.city)]
		[TzSelectField(true,7)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		city = 8,

		[TzItem(TzPartyFrnFilter.isHaveDebtor)]
		[TzSelectField(false,8)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField()]
		isHaveDebtor = 9,

		/// <summary>
		/// isHaveCreditor is the only member whose criteria attribute has a second argument, true.
		/// </summary>
		[TzItem(TzPartyFrnFilter.isHaveCreditor)]
		[TzSelectField(false,9)]
		[TzCriteriaField(TzFilterDependentType.Client, true)]
		[TzOrderField()]
		isHaveCreditor = 10,

		[TzItem(TzPartyFilter.isPrivate)]
		[TzSelectField(false,10)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField()]
		isPrivate = 11,

		[TzItem(TzPartyFrnFilter.language)]
		[TzSelectField(true,11)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField()]
		language = 12,

		[TzItem(TzPartyFilter.telephone)]
		[TzSelectField(true,12)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		telephone = 13,

		[TzItem(TzPartyFilter.telefax)]
		[TzSelectField(false,13)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		telefax = 14,

		[TzItem(TzPartyFilter.email)]
		[TzSelectField(true,14)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		email = 15,

		[TzItem(TzPartyFilter.remarks)]
		[TzSelectField(false,15)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		remarks = 16,

		[TzItem(TzPartyFilter.address2)]
		[TzSelectField(false,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		address2 = 17,

		[TzItem(TzPartyFilter.web)]
		[TzSelectField(true,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		web = 18,

		[TzItem(TzPartyFilter.addressBlock)]
		[TzSelectField(true,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		addressBlock = 19,

		[TzItem(TzPartyFilter.line1)]
		[TzSelectField(true,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		line1 = 20,

		[TzItem(TzPartyFilter.line2)]
		[TzSelectField(true,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		line2 = 21,

		[TzItem(TzPartyFrnFilter.ourCustomerNum)]
		[TzSelectField(true,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		ourCustomerNum = 22,

		/// <summary>
		/// The select numbers continue here with 16 and 17 but do not follow member order after
		/// that. personTitle takes 18 and personTitleSuffix 22, between the other person columns
		/// numbered 19 to 21 and 23 to 27.
		/// </summary>
		[TzItem(TzPartyFilter.modifyDate)]
		[TzSelectField(false,16)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		modifyDate = 23,

		[TzItem(TzPartyFrnFilter.userName)]
		[TzSelectField(false,17)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		userName = 24,

		[TzItem(TzPartyFrnFilter.personFirstName)]
		[TzSelectField(false,19)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personFirstName = 25,

		[TzItem(TzPartyFrnFilter.personMiddleName)]
		[TzSelectField(false,20)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personMiddleName = 26,

		[TzItem(TzPartyFrnFilter.personLastName)]
		[TzSelectField(false,21)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personLastName = 27,

		[TzItem(TzPartyFrnFilter.personJobTitle)]
		[TzSelectField(false,23)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personJobTitle = 28,

		[TzItem(TzPartyFrnFilter.personTelephone)]
		[TzSelectField(false,24)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personTelephone = 29,

		[TzItem(TzPartyFrnFilter.personMobile)]
		[TzSelectField(false,25)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personMobile = 30,

		[TzItem(TzPartyFrnFilter.personEmail)]
		[TzSelectField(false,26)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personEmail = 31,

		[TzItem(TzPartyFrnFilter.personSalutation)]
		[TzSelectField(false,27)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personSalutation = 32,

		[TzItem(TzPartyFrnFilter.personTitle)]
		[TzSelectField(false,18)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personTitle = 33,

		[TzItem(TzPartyFrnFilter.personTitleSuffix)]
		[TzSelectField(false,22)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		personTitleSuffix = 34,

		/// <summary>
		/// countryFID and languageFID carry only TzItem and TzSelectField, so they declare no
		/// criteria or ordering.
		/// </summary>
		[TzItem(TzPartyFilter.countryFID)]
		[TzSelectField(true,false,  -1)]
		countryFID = 35,

		[TzItem(TzPartyFilter.languageFID)]
		[TzSelectField(true,false,  -1)]
		languageFID = 36,

		/// <summary>
		/// creditorFreeCode is the only member with neither TzSelectField nor TzOrderField; it
		/// declares just an item and a criteria field.
		/// </summary>
		[TzItem(TzPartyFrnFilter.creditorFreeCode)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		creditorFreeCode = 37,

		[TzItem(TzPartyFilter.uid)]
		[TzSelectField(false,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		uid = 38,

		[TzItem(TzPartyFilter.lei)]
		[TzSelectField(false,false,  -1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField()]
		lei = 39,

		[TzItem(TzPartyFrnFilter.hasWarning)]
		[TzSelectField(false,false,  -1)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField()]
		hasWarning = 40,
		// Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
		Address1 = address1,
		/// <summary>
		/// Each alias is the same value as its target; for example, City and city are both 8. When
		/// a value has several names, Enum.ToString and Enum.GetName do not guarantee which one
		/// they return, and the alias fields carry no attributes of their own.
		/// </summary>
		Address2 = address2,
		City = city,
		Country = country,
		Email = email,
		FreePartyNum = freePartyNum,
		IsHaveCreditor = isHaveCreditor,
		IsHaveDebtor = isHaveDebtor,
		IsPrivate = isPrivate,
		Language = language,
		Lei = lei,
		ModifyDate = modifyDate,
		Name = name,
		PartyNum = partyNum,
		PersonEmail = personEmail,
		PersonFirstName = personFirstName,
		PersonJobTitle = personJobTitle,
		PersonLastName = personLastName,
		PersonMiddleName = personMiddleName,
		PersonMobile = personMobile,
		PersonSalutation = personSalutation,
		PersonTelephone = personTelephone,
		PersonTitle = personTitle,
		PersonTitleSuffix = personTitleSuffix,
		Remarks = remarks,
		ShortName = shortName,
		Telephone = telephone,
		Uid = uid,
		UserName = userName,
		/// <summary>
		/// partyID, addressBlock, ourCustomerNum, countryFID and languageFID have no alias in
		/// either block and are reached only under their own names.
		/// </summary>
		Zip = zip,
		// Namen, unter denen die Parteiansicht des Clients (015 TzPartyDVManager) die Spalten anspricht; Comman1: freier Code Kreditor
		Fax = telefax,
		/// <summary>
		/// These aliases rename rather than recase. Fax is telefax (14), WebAddress is web (18),
		/// Name1 and Name2 are line1 and line2 (20 and 21), Comman1 is creditorFreeCode (37) and
		/// HasPMWarnings is hasWarning (40).
		/// </summary>
		WebAddress = web,
		Name1 = line1,
		Name2 = line2,
		Comman1 = creditorFreeCode,
		HasPMWarnings = hasWarning,
	}
}
