namespace IxtaVik
{
	using Attributes;
	using Enums;

	[TzSetupTable(TzTable.Person)]
	public enum TzPersonFilter
	{
		[TzDescription("Person unique identifier",TzRequieredState.requiered)]
		[TzField("personID",TzFieldType.Integer1m)]
		personID=0,

		[TzDescription("Link to party", TzRequieredState.requiered)]
		[TzField("partyFID", TzFieldType.Integer1m)]
		[TzJoin(TzPartyFilter.partyID,TzRemoveConstraint.Auto)]		
		[TzCoincedenceField]
		partyFID,
		
		[TzDescription("Person Role (1 = Party, 2 = Debtor, 3 = Creditor)", TzRequieredState.requiered)]
		[TzField("personRoleFID", TzFieldType.Integer1m)]
		[TzJoin(TzPersonRoleFilter.personRoleID)]
		[TzCoincedenceField]
		personRoleFID,

		[TzDescription("Person title", TzRequieredState.optional)]
		[TzField("title", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		title,

		[TzDescription("Person first name", TzRequieredState.optional)]
		[TzField("firstName", TzFieldType.String, 0, 50)]		
		[TzLocalization(27023, "first name")]
		[TzAnonymizedField]
		firstName,

		[TzDescription("Person middle name", TzRequieredState.optional)]
		[TzField("middleName", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		middleName,

		[TzDescription("Person last name", TzRequieredState.optional)]
		[TzField("lastName", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		lastName,

		[TzDescription("Person jobTitle", TzRequieredState.optional)]
		[TzField("jobTitle", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		jobTitle,

		[TzDescription("Person titleSuffix(e.g. 'Mr.', 'Herr,' etc )", TzRequieredState.optional)]
		[TzField("titleSuffix", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		titleSuffix,

		[TzDescription("Person telephone", TzRequieredState.optional)]
		[TzField("telephone", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		telephone,

		[TzDescription("Person mobile number", TzRequieredState.optional)]
		[TzField("mobile", TzFieldType.String, 0, 50)]
		[TzAnonymizedField]
		mobile,

		[TzDescription("Person email", TzRequieredState.optional)]
		[TzField("email", TzFieldType.String, 0, 60)]
		[TzAnonymizedField]
		email,

		[TzDescription("Person Salutation (used in reporting e.g. Reminder)", TzRequieredState.optional)]
		[TzField("salutation", TzFieldType.String, 0, 128)]
		[TzAnonymizedField]
		salutation
	}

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

		[System.Obsolete()]
		[TzField("isMale", TzFieldType.False, false)]
		isMale		
	}
}
