/*
 * Maps the columns of the Creditor setup table to an int enum. Each member 0 to 14 carries its
 * column name and TzFieldType in TzField and a TzDescription with its required state, and where it
 * links elsewhere, a TzJoin to the target table's key. Warning 618, about using members marked
 * obsolete, is switched off for the rest of the file. Aliases after billerID give the same numbers
 * further names, so each of them converts to the same column.
 */
using System;

namespace IxtaVik
{


#pragma warning disable 618



	[TzSetupTable(TzTable.Creditor)]
	public enum TzCreditorFilter
	{
		[TzDescription("Creditor unique identifier", TzRequieredState.requiered)]
		[TzField("creditorID", TzFieldType.Integer1m)]
	
		creditorID = 0,

		/// <summary>
		/// partyFID joins TzPartyFilter.partyID with TzRemoveConstraint.Auto; payMethodFID and
		/// userFID join with Resolve; accountFID and payTermFID pass no constraint. partyFID alone
		/// is also marked TzCoincedenceField.
		/// </summary>
		[TzDescription("Link to party", TzRequieredState.requiered)]
		[TzField("partyFID", TzFieldType.Integer1m)]
		[TzJoin(TzPartyFilter.partyID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField()]
		partyFID = 1,

		[TzDescription("Link to account", TzRequieredState.optional)]
		[TzField("accountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID)]
		accountFID = 2,

		/// <summary>
		/// payTermFID is the only member marked TzDebtorCreditorValidationInfo.
		/// </summary>
		[TzDescription("Link to payTerm", TzRequieredState.requiered)]
		[TzField("payTermFID", TzFieldType.Integer1m)]
		[TzJoin(TzPayTermFilter.payTermID)]
		[TzDebtorCreditorValidationInfo()]
		payTermFID = 3,

		[TzDescription("Link to default payment method of Creditor which proposed in invoice", TzRequieredState.requiered)]
		[TzField("payMethodFID", TzFieldType.Integer1m)]
		[TzJoin(TzPayMethodFilter.payMethodID, TzRemoveConstraint.Resolve)]
		payMethodFID = 4,

		[TzDescription("Creditor credit line (limit)", TzRequieredState.optional)]
		[TzField("creditLine", TzFieldType.Decimal0)]
	
		creditLine = 5,

		/// <summary>
		/// Per its description the flag is inverted: true keeps the creditor out of the invoice
		/// window.
		/// </summary>
		[TzDescription("Whether Creditor will appear in invoice window (if true then will not appear)", TzRequieredState.optional)]
		[TzField("isInactiv", TzFieldType.False)]
	
		isInactiv = 6,

		/// <summary>
		/// vatNumber, ourCustomerNum and billerID allow 0 to 20 characters and freeCode 0 to 13.
		/// These four string members are the ones marked TzAnonymizedField.
		/// </summary>
		[TzDescription("Creaditor VAT number", TzRequieredState.optional)]
		[TzField("vatNumber", TzFieldType.String, 0, 20)]	
		[TzAnonymizedField()]
		vatNumber = 7,

		[TzDescription("Creditor ourCustomerNum", TzRequieredState.optional)]
		[TzField("ourCustomerNum", TzFieldType.String, 0, 20)]	
		[TzAnonymizedField()]
		ourCustomerNum = 8,

		[TzDescription("Creditor freeCode", TzRequieredState.optional)]
		[TzField("freeCode", TzFieldType.String, 0, 13)]	
		[TzAnonymizedField()]
		freeCode = 9,

		[TzDescription("Link to user which edit instance last time", TzRequieredState.optional)]
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		userFID = 10,

		/// <summary>
		/// modifyDate is the only member in this enum with TzDateFieldIncrease(false).
		/// </summary>
		[TzDescription("Date of last instance modifying", TzRequieredState.optional)]
		[TzField("modifyDate", TzFieldType.DateTime)]
		[TzDateFieldIncrease(false)]
		modifyDate = 11,

		[TzDescription("If the user creates an invoice for a creditor where \"No Default VAT\" checkbox is checked, then the default VAT-Codes of the accounts should not be proposed. VAT-Code has to stay empty", TzRequieredState.optional)]
		[TzField("noDefaultVAT", TzFieldType.False)]
		noDefaultVAT = 12,

		[TzDescription("If true then invoices should not be proposed in payment run", TzRequieredState.optional)]
		[TzField("noPaymentRun", TzFieldType.False)]
		noPaymentRun = 13,

		[TzDescription("BillerID from eInvoice", TzRequieredState.requiered)]
		[TzField("billerID", TzFieldType.String, 0, 20)]	
		[TzAnonymizedField()]
		billerID = 14,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		AccountFID = accountFID,
		/// <summary>
		/// Several names reach one member. payTermFID alone has nine aliases, from defPayTermFID to
		/// Zahlungsziel, and payMethodFID, partyFID and accountFID each have several.
		/// </summary>
		defInvoiceAccount = accountFID,
		eInvoiceID = billerID,
		ID = creditorID,
		DateChanged = modifyDate,
		PartyFID = partyFID,
		PartyId = partyFID,
		TzPartnerID = partyFID,
		defPayMethodFID = payMethodFID,
		PayMethodFID = payMethodFID,
		TzPaymethodID = payMethodFID,
		defPayTermFID = payTermFID,
		PaytermID = payTermFID,
		PayTermsFID = payTermFID,
		TzPayTermID = payTermFID,
		UserIDChanged = userFID,
		AccountID = accountFID,
		contraAccountFID = accountFID,
		BillerDebitNumber = billerID,
		BillerID = billerID,
		CreditLimit = creditLine,
		CreditLine = creditLine,
		/// <summary>
		/// Names that differ only in case, such as creditline and CreditLine, are distinct C#
		/// identifiers, so a case-sensitive lookup by name finds each of them, and both equal
		/// creditLine (5).
		/// </summary>
		creditline = creditLine,
		CREDITOR_ID = creditorID,
		customNo = freeCode,
		FREE_CODE = freeCode,
		FreeCode = freeCode,
		UserDefinedCreditorNum = freeCode,
		IsInactiv = isInactiv,
		/// <summary>
		/// isInactive and IsInactive spell the column differently from isInactiv, but all three are
		/// value 6.
		/// </summary>
		isInactive = isInactiv,
		IsInactive = isInactiv,
		date_Update = modifyDate,
		NoDefaultTax = noDefaultVAT,
		NoDefaultVAT = noDefaultVAT,
		NoPaymentRun = noPaymentRun,
		OUR_CUSTOMER_NUM = ourCustomerNum,
		OurCustomerNum = ourCustomerNum,
		ourCustomNo = ourCustomerNum,
		AdrId = partyFID,
		PARTY_ID = partyFID,
		Kontoverbindung = payMethodFID,
		PAY_METHOD_ID = payMethodFID,
		PayMethodID = payMethodFID,
		PAY_TERM_ID = payTermFID,
		paytermFID = payTermFID,
		PayTermFID = payTermFID,
		PayTermID = payTermFID,
		Zahlungsziel = payTermFID,
		vat = vatNumber,
		VatNumber = vatNumber,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Creditor_VATIDNumber = vatNumber,
		Creditor_VARef = ourCustomerNum,
		/// <summary>
		/// SteuerId is value 2, the accountFID column.
		/// </summary>
		SteuerId = accountFID,
		#endregion

		// Parteifenster (015): MWST-Nummer
		NoTaxNumber = vatNumber,
		// Import des Servers (009 TzCreditorManager): Sammelkonto des Kreditors
		TzMainCreditorID = accountFID,
	}
}
