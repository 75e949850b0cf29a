
/*
 * Declares the derived columns of the Creditor table, marked by a second TzSetupTable argument of
 * true. Most members are TzReference entries that follow one of TzCreditorFilter's link columns to
 * a column of the linked table and expose it under their own name. isUsed, isHavePerson and
 * partyLine1 instead declare TzField entries, the first two tied to a TzCriteriaFilter member.
 * Aliases at the end reuse the numbers 0 to 13 under further names.
 */
namespace IxtaVik
{
#pragma warning disable 618



	[TzSetupTable(TzTable.Creditor,true)]
	public enum TzCreditorFrnFilter
	{
		/// <summary>
		/// Each TzReference passes the exposed name, the link column in TzCreditorFilter and the
		/// target column. clientFID, for instance, goes through partyFID to
		/// TzPartyFilter.clientFID.
		/// </summary>
		[TzReference("clientFID", TzCreditorFilter.partyFID, TzPartyFilter.clientFID)]
		clientFID = 0,

		/// <summary>
		/// Only partyNum and freePartyNum carry TzLocalization. Every reference except clientFID
		/// and partyName is marked TzValidationField.
		/// </summary>
		[TzReference("partyNum", TzCreditorFilter.partyFID, TzPartyFilter.partyNum)]
		[TzValidationField()]
		[TzDescription("Number of party to which creditor is linked", TzRequieredState.optional)]
		[TzLocalization(26800, "party#", null)]
		partyNum = 1,

		[TzReference("partyName", TzCreditorFilter.partyFID, TzPartyFilter.name)]
		partyName = 2,

		[TzReference("freePartyNum", TzCreditorFilter.partyFID, TzPartyFilter.freePartyNum)]
		[TzValidationField()]
		[TzDescription("Free number of party to which creditor is linked", TzRequieredState.optional)]
		[TzLocalization(26840, "Free#", null)]
		freePartyNum = 3,

		[TzReference("contraAccountCode", TzCreditorFilter.accountFID, TzAccountFrnFilter.code)]
		[TzValidationField()]
		[TzDescription("Code of linked account", TzRequieredState.optional)]
		contraAccountCode = 4,

		/// <summary>
		/// Four members go through payMethodFID: the name and account number come from
		/// TzPayMethodFilter, and the account and bank codes come from TzPayMethodFrnFilter.
		/// </summary>
		[TzReference("payMethodName", TzCreditorFilter.payMethodFID, TzPayMethodFilter.name)]
		[TzValidationField()]
		[TzDescription("Name of linked default paymethod", TzRequieredState.optional)]
		payMethodName = 5,

		[TzReference("payMethodAccountCode", TzCreditorFilter.payMethodFID, TzPayMethodFrnFilter.accountCode)]
		[TzValidationField()]
		[TzDescription("Account code of linked default paymethod", TzRequieredState.optional)]
		payMethodAccountCode = 6,

		[TzReference("payMethodBankCode", TzCreditorFilter.payMethodFID, TzPayMethodFrnFilter.bankCode)]
		[TzValidationField()]
		[TzDescription("Bank code of linked default paymethod", TzRequieredState.optional)]
		payMethodBankCode = 7,

		[TzReference("payMethodAccountNum", TzCreditorFilter.payMethodFID, TzPayMethodFilter.accountNum)]
		[TzValidationField()]
		[TzDescription("Account number of linked default paymethod", TzRequieredState.optional)]
		payMethodAccountNum = 8,

		[TzReference("payTermCode", TzCreditorFilter.payTermFID, TzPayTermFilter.code)]
		[TzValidationField()]
		[TzDescription("Code of linked payterm", TzRequieredState.optional)]
		payTermCode = 9,

		[TzReference("userName", TzCreditorFilter.userFID, TzUserAccountFilter.name)]
		[TzValidationField()]
		[TzDescription("Name of linked user", TzRequieredState.optional)]
		userName = 10,

		/// <summary>
		/// isUsed and isHavePerson use the TzField overload that takes a TzCriteriaFilter member,
		/// isUsed_Creditor and creditorIsHavePerson respectively.
		/// </summary>
		[TzField("isUsed", TzFieldType.False, TzCriteriaFilter.isUsed_Creditor)]
		isUsed = 11,

		[TzField("isHavePerson", TzFieldType.False, TzCriteriaFilter.creditorIsHavePerson)]
		isHavePerson = 12,

		// Import des Servers (009 TzCreditorManager.ErrorProcessing): zweite Namenszeile der Partei im Fehlerprotokoll
		[TzField("partyLine1", TzFieldType.String, false)]
		partyLine1 = 13,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		PaytermNumber = payTermCode,
		/// <summary>
		/// AdrNr, Adr_ID and AdrId all resolve to partyNum (1). In TzCreditorFilter the name AdrId
		/// is partyFID instead, so the same alias stands for different columns in the two enums.
		/// </summary>
		AdrNr = partyNum,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Acc_ID = freePartyNum,
		Adr_ID = partyNum,
		AdrId = partyNum,
		/// <summary>
		/// contraAccountCode (4) has three aliases here: GL_Account, Frn_Steuercode and
		/// KrA_Account_No.
		/// </summary>
		GL_Account = contraAccountCode,
		Pay_Account = payMethodAccountNum,
		Pay_Bank = payMethodBankCode,
		Fremdzahlungsziel = payTermCode,
		Frn_Steuercode = contraAccountCode,
		KrA_Account_No = contraAccountCode,
		#endregion

		// Parteifenster (015): letzter Bearbeiter; verwendet (Kreditor lässt sich nicht entfernen)
		pn_Uid = userName,
		/// <summary>
		/// AllowOnEPayment is value 11, the isUsed column.
		/// </summary>
		AllowOnEPayment = isUsed,
		// Import des Servers (009 TzCreditorManager, TzPersonManager): Name der Partei, Kreditor mit Person
		TzPartnerCmn1 = partyName,
		TzPartnerCmn3 = partyLine1,
		PersonDefault = isHavePerson,
	}
}
