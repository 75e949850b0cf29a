/*
 * Describes the debtor table's columns as two enums whose attributes carry the metadata.
 * TzDebtorFilter lists the table's own fields with column name, field type and required state,
 * plus joins to the party, account, payment term, payment method and user tables.
 * TzDebtorFrnFilter lists values read through those links or tied to criteria filters. Both enums
 * then add alias members that reuse an existing member's value, so a name from another schema or
 * import resolves to the same number as the canonical field. Only canonical members carry
 * attributes; each alias is a separate enum field with none of its own.
 */
namespace IxtaVik
{
    using System;

    /// <summary>
    /// The canonical members have explicit values 0 to 12 in declaration order, and every later
    /// member is an alias equal to one of them.
    /// </summary>
    [TzSetupTable((object)TzTable.Debtor)]
	public enum TzDebtorFilter
	{
		[TzField("debtorID", TzFieldType.Integer1m, new object[] { })]
		[TzDescription("Debtor unique identifier", TzRequieredState.optional)]
		debtorID = 0,
		/// <summary>
		/// partyFID is the only member marked TzCoincedenceField. Its join passes
		/// TzRemoveConstraint.Auto, while payMethodFID and userFID pass Resolve, and accountFID and
		/// payTermFID pass none.
		/// </summary>
		[TzField("partyFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzPartyFilter.partyID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to party", TzRequieredState.requiered)]
		partyFID = 1,
		[TzField("accountFID", TzFieldType.Integer1m, new object[] { }), TzJoin(TzAccountFilter.accountID)]
		[TzDescription("Link to account", TzRequieredState.optional)]
		accountFID = 2,
		/// <summary>
		/// payTermFID alone carries TzDebtorCreditorValidationInfo. Together with partyFID and
		/// payMethodFID, it is one of the three fields described as requiered.
		/// </summary>
		[TzField("payTermFID", TzFieldType.Integer1m, new object[] { }), TzJoin(TzPayTermFilter.payTermID), TzDebtorCreditorValidationInfo]
		[TzDescription("Link to Payment Term", TzRequieredState.requiered)]
		payTermFID = 3,
		[TzField("payMethodFID", TzFieldType.Integer1m, new object[] { }), TzJoin(TzPayMethodFilter.payMethodID, TzRemoveConstraint.Resolve)]
		[TzDescription("Link to default debtor payment method", TzRequieredState.requiered)]
		payMethodFID = 4,
		[TzField("creditLine", TzFieldType.Decimal0, new object[] { })]
		[TzDescription("Debtor Credit Line(limit)", TzRequieredState.optional)]
		creditLine = 5,
		[TzField("freeCode", TzFieldType.String, 0, 13), TzAnonymizedField]
		[TzDescription("Debtor Free Code user defined", TzRequieredState.optional)]
		freeCode = 6,
		[TzField("noReminders", TzFieldType.False, new object[] { })]
		[TzDescription("Default flag which is set for invoice", TzRequieredState.optional)]
		noReminders = 7,
		[TzField("noRemindersFee", TzFieldType.False, new object[] { })]
		[TzDescription("Reserved", TzRequieredState.optional)]
		noRemindersFee = 8,
		[TzField("isInactiv", TzFieldType.False, new object[] { })]
		[TzDescription("Whether Debtor will appear in invoice window (if true then will not appear)", TzRequieredState.optional)]
		isInactiv = 9,
		[TzField("maxReminderLevel", TzFieldType.Integer0, new object[] { })]
		[TzDescription("Maximu reminder level of debtor", TzRequieredState.optional)]
		maxReminderLevel = 10,
		[TzField("userFID", TzFieldType.Integer1m, new object[] { }), TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		[TzDescription("Link to user which edited instance last time", TzRequieredState.optional)]
		userFID = 11,
		[TzField("modifyDate", TzFieldType.DateTime, new object[] { }), TzDateFieldIncrease(false)]
		[TzDescription("Date of last instance modifying", TzRequieredState.optional)]
		modifyDate = 12,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		AccountFID = accountFID,
		/// <summary>
		/// An alias shares its value, so parsing "defInvoiceAccount", "AccountFID" or
		/// "contraAccountFID" gives 2, the value of accountFID. Converting 2 back to a name is not
		/// guaranteed to return accountFID, since several names share that number.
		/// </summary>
		defInvoiceAccount = accountFID,
		ID = debtorID,
		ReminderStopLevel = maxReminderLevel,
		DateChanged = modifyDate,
		PartyFID = partyFID,
		PartyID = partyFID,
		PartyId = partyFID,
		TzPartnerID = partyFID,
		PayMethodFID = payMethodFID,
		TzPaymethodID = payMethodFID,
		defPayTermFID = payTermFID,
		PaytermID = payTermFID,
		PayTermsFID = payTermFID,
		TzPayTermID = payTermFID,
		UserIDChanged = userFID,
		AccountID = accountFID,
		contraAccountFID = accountFID,
		/// <summary>
		/// Case variants such as CreditLine and creditline coexist with creditLine. A
		/// case-insensitive parse can match several of them, but all equal 5, so the result is the
		/// same.
		/// </summary>
		CreditLimit = creditLine,
		CreditLine = creditLine,
		creditline = creditLine,
		DEBITOR_ID = debtorID,
		customNo = freeCode,
		FREE_CODE = freeCode,
		FreeCode = freeCode,
		UserDefinedDebtorNum = freeCode,
		IsInactiv = isInactiv,
		isInactive = isInactiv,
		IsInactive = isInactiv,
		MaxReminderLevel = maxReminderLevel,
		ReminderLevel = maxReminderLevel,
		date_Update = modifyDate,
		DONT_REMIND = noReminders,
		noReminder = noReminders,
		NoReminders = noReminders,
		noFee = noRemindersFee,
		NoReminderFee = noRemindersFee,
		NoRemindersFee = noRemindersFee,
		REMIND_DONT_ADD_MEMBERSHIP = noRemindersFee,
		/// <summary>
		/// AdrId here maps to partyFID, while TzDebtorFrnFilter.AdrId maps to partyNum. The same
		/// name therefore means a different column depending on which enum it is parsed into, even
		/// though both values happen to be 1.
		/// </summary>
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

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		SteuerId = accountFID,
		#endregion

		// Parteifenster (015): höchste Mahnstufe
		lastDebtorReminderLevel = maxReminderLevel,
		// Import des Servers (009 TzDebtorManager): Sammelkonto des Debitors
		TzMainDeDebtorID = accountFID,
	}

	[TzSetupTable((object)TzTable.Debtor, true)]
	public enum TzDebtorFrnFilter
	{
		/// <summary>
		/// These members have no explicit values, so each takes the previous value plus one,
		/// running from clientFID at 0 to partyLine1 at 13. Each TzReference gives the name, the
		/// TzDebtorFilter key it follows, and the field read on the linked table. For example,
		/// partyNum follows partyFID to TzPartyFilter.partyNum.
		/// </summary>
		[TzReference("clientFID", TzDebtorFilter.partyFID, TzPartyFilter.clientFID)]
		clientFID,
		[TzReference("partyNum", TzDebtorFilter.partyFID, TzPartyFilter.partyNum)]
		[TzDescription("Number of party to which creditor is linked", TzRequieredState.optional)]
		[TzLocalizationAttribute(26800, "Party#", null), TzValidationField]
		partyNum,
		[TzReference("partyName", TzDebtorFilter.partyFID, TzPartyFilter.name)]
		partyName,
		[TzReference("freePartyNum", TzDebtorFilter.partyFID, TzPartyFilter.freePartyNum)]
		[TzDescription("Free number of party to which creditor is linked", TzRequieredState.optional)]
		[TzLocalizationAttribute(26840, "Free#", null), TzValidationField]
		freePartyNum,
		/// <summary>
		/// The target is TzAccountFrnFilter.code, a member of the account's foreign-value enum
		/// rather than of TzAccountFilter. payMethodAccountCode and payMethodBankCode likewise
		/// point into TzPayMethodFrnFilter.
		/// </summary>
		[TzReference("contraAccountCode", TzDebtorFilter.accountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked account", TzRequieredState.optional), TzValidationField]
		contraAccountCode,
		[TzReference("payMethodName", TzDebtorFilter.payMethodFID, TzPayMethodFilter.name)]
		[TzDescription("Name of linked default paymethod", TzRequieredState.optional), TzValidationField]
		payMethodName,
		[TzReference("payMethodAccountCode", TzDebtorFilter.payMethodFID, TzPayMethodFrnFilter.accountCode)]
		[TzDescription("Account code of linked default paymethod", TzRequieredState.optional), TzValidationField]
		payMethodAccountCode,
		[TzReference("payMethodBankCode", TzDebtorFilter.payMethodFID, TzPayMethodFrnFilter.bankCode)]
		[TzDescription("Bank code of linked default paymethod", TzRequieredState.optional), TzValidationField]
		payMethodBankCode,
		[TzReference("payMethodAccountNum", TzDebtorFilter.payMethodFID, TzPayMethodFilter.accountNum)]
		[TzDescription("Account number of linked default paymethod", TzRequieredState.optional), TzValidationField]
		payMethodAccountNum,
		[TzReference("payTermCode", TzDebtorFilter.payTermFID, TzPayTermFilter.code)]
		[TzDescription("Code of linked payterm", TzRequieredState.optional), TzValidationField]
		payTermCode,
		[TzReference("userName", TzDebtorFilter.userFID, TzUserAccountFilter.name)]
		[TzDescription("Name of linked user", TzRequieredState.optional), TzValidationField]
		userName,
		/// <summary>
		/// isUsed and isHavePerson are not references. They are TzField flags whose third argument
		/// is a TzCriteriaFilter value.
		/// </summary>
		[TzField("isUsed", TzFieldType.False, TzCriteriaFilter.isUsed_Debtor)]
		isUsed,
		[TzField("isHavePerson", TzFieldType.False, TzCriteriaFilter.debtorIsHavePerson)]
		isHavePerson,
		// Import des Servers (009 TzDebtorManager.ErrorProcessing): zweite Namenszeile der Partei im Fehlerprotokoll
		[TzField("partyLine1", TzFieldType.String, false)]
		partyLine1,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		/// <summary>
		/// PaytermNumber equals payTermCode, so it is 9.
		/// </summary>
		PaytermNumber = payTermCode,
		AdrNr = partyNum,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Acc_ID = freePartyNum,
		Adr_ID = partyNum,
		AdrId = partyNum,
		GL_Account = contraAccountCode,
		Pay_Account = payMethodAccountNum,
		Pay_Bank = payMethodBankCode,
		Fremdzahlungsziel = payTermCode,
		Frn_Steuercode = contraAccountCode,
		DiA_Account_No = contraAccountCode,
		#endregion

		// Parteifenster (015): letzter Bearbeiter; verwendet (Debitor lässt sich nicht entfernen)
		pn_Uid = userName,
		AllowOnEPayment = isUsed,
		// Import des Servers (009 TzDebtorManager, TzPersonManager): Name der Partei, Debitor mit Person
		TzPartnerCmn1 = partyName,
		TzPartnerCmn3 = partyLine1,
		/// <summary>
		/// A new member appended here without an initializer would take PersonDefault's value plus
		/// one, which is 13 and collides with partyLine1. It would need an explicit value to stay
		/// distinct.
		/// </summary>
		PersonDefault = isHavePerson,
	}
}
