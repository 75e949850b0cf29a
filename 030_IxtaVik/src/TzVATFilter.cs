/*
 * Describes the VAT setup table in two enums. TzVATFilter holds five stored fields, values 0 to 4,
 * each marked with TzField. In TzVATFrnFilter, each member either follows vatID into the VAT rate
 * enums through TzReference or is a TzField tied to a TzCriteriaFilter member. Long alias blocks
 * let several callers address the same column by their own names, so the enums hold many names but
 * few distinct integers.
 */
using System;

namespace IxtaVik {
	[TzSetupTable(TzTable.VAT)]
	public enum TzVATFilter {
		/// <summary>
		/// vatID joins TzVATRateFilter.vatFID, the reverse of that table's own join from vatFID
		/// back to vatID. Its TzValidationSettings argument is false.
		/// </summary>
		[TzDescription("VAT unique identifier", TzRequieredState.requiered)]
		[TzField("vatID", TzFieldType.Integer1m)]
		[TzJoin(TzVATRateFilter.vatFID)]
		[TzValidationSettings(false)]
		vatID = 0,
		/// <summary>
		/// clientFID and code are the members marked TzCoincedenceField, and code is the only
		/// member with TzLocalization.
		/// </summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		clientFID = 1,
		[TzDescription("VAT code", TzRequieredState.requiered)]
		[TzField("code", TzFieldType.String, 1, 12)]
		[TzCoincedenceField]
		[TzLocalization(10200, "code", null)]
		code = 2,
		[TzDescription("VAT description", TzRequieredState.optional)]
		[TzField("description", TzFieldType.String, 0, 80)]
		description = 3,
		[TzDescription("Whether vat amount included = true or excluded = false to posting amount", TzRequieredState.optional)]
		[TzField("isInclusive", TzFieldType.True)]
		isInclusive = 4,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		clientID = clientFID,
		ID = vatID,
		Code = code,
		vatCode = code,
		/// <summary>
		/// clientFID has seven aliases: clientID, ADUserFID, Client, ClientFID, ClientID,
		/// CompanyFID and ftFGuid. All of them equal 1.
		/// </summary>
		ADUserFID = clientFID,
		Abbreviation = code,
		Client = clientFID,
		ClientFID = clientFID,
		ClientID = clientFID,
		Comment = description,
		CompanyFID = clientFID,
		Description = description,
		Inclusive = isInclusive,
		VATFID = vatID,
		VATID = vatID,
		ftFGuid = clientFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		CODE = code,
		/// <summary>
		/// In this block, code receives five names, description three and isInclusive two. Parsing
		/// any of them yields 2, 3 or 4 respectively.
		/// </summary>
		TaxID = code,
		TaxISOCountry = code,
		TaxISOCountryName = description,
		VatPosCurEx = isInclusive,
		BarCode = code,
		VATCode = code,
		VATText = description,
		VATType = isInclusive,
		Name = description,
		#endregion
		// Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
		IsInclusive = isInclusive,
		// Namen der Sammelbuchung (015 TzCompoundTransactionEditor)
		VAT_Code = code,
		VAT_ID = vatID,
		// Namen des MWST-Assistenten (015 tzFormVATWizard)
		name = description,
		incl = isInclusive,
		// Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
		sBezeichnung = code,
	}

	/// <summary>
	/// Most TzReference members read through vatID from TzVATRateFilter. accountCode, currencyFID
	/// and dateFrom go one step further, through TzVATRateFrnFilter.
	/// </summary>
	[TzSetupTable(TzTable.VAT, true)]
	public enum TzVATFrnFilter {
		[TzReference("vatRateFID", TzVATFilter.vatID, TzVATRateFilter.vatRateID)]
		vatRateFID = 0,
		[TzReference("vatPeriodFID", TzVATFilter.vatID, TzVATRateFilter.vatPeriodFID)]
		vatPeriodFID = 1,
		[TzReference("rate", TzVATFilter.vatID, TzVATRateFilter.rate)]
		[TzDescription("VAT rate", TzRequieredState.optional)]
		rate = 2,
		[TzReference("quote", TzVATFilter.vatID, TzVATRateFilter.quote)]
		[TzDescription("VAT quote", TzRequieredState.optional)]
		quote = 3,
		[TzReference("accountCode", TzVATFilter.vatID, TzVATRateFrnFilter.accountCode)]
		[TzDescription("Code of linked account", TzRequieredState.optional)]
		accountCode = 4,
		/// <summary>
		/// isUsed and the four members from 8 to 11 are TzField entries with a TzCriteriaFilter
		/// argument rather than references, so they name no link through vatID.
		/// </summary>
		[TzField("isUsed", TzFieldType.False, TzCriteriaFilter.isUsedVAT)]
		isUsed = 5,
		[TzReference("accountFID", TzVATFilter.vatID, TzVATRateFilter.accountFID)]
		[TzDescription("VAT accountFID", TzRequieredState.optional)]
		[TzValidationField]
		accountFID = 6,
		[TzReference("isInputTax", TzVATFilter.vatID, TzVATRateFilter.isInputTax)]
		[TzDescription("VAT isInputTax", TzRequieredState.optional)]
		[TzValidationField]
		isInputTax = 7,
		/// <summary>
		/// lastAccountFID, lastRate, lastQuote and lastisInputTax use the same field types as
		/// accountFID, rate, quote and isInputTax in TzVATRateFilter: Integer1m, Decimal0,
		/// Decimal100 and False.
		/// </summary>
		[TzField("lastAccountFID", TzFieldType.Integer1m, TzCriteriaFilter.lastVATaccountFID)]
		[TzDescription("VAT accountFID of last period", TzRequieredState.optional)]
		lastAccountFID = 8,
		[TzField("lastRate", TzFieldType.Decimal0, TzCriteriaFilter.lastVATRate)]
		[TzDescription("VAT rate of last period", TzRequieredState.optional)]
		lastRate = 9,
		[TzField("lastQuote", TzFieldType.Decimal100, TzCriteriaFilter.lastVATQuote)]
		[TzDescription("VAT quote of last period", TzRequieredState.optional)]
		lastQuote = 10,
		[TzField("lastisInputTax", TzFieldType.False, TzCriteriaFilter.lastVATisInputTax)]
		[TzDescription("VAT isInputTax of last period", TzRequieredState.optional)]
		lastisInputTax = 11,
		[TzReference("currencyFID", TzVATFilter.vatID, TzVATRateFrnFilter.currencyFID)]
		currencyFID = 12,
		[TzReference("dateFrom", TzVATFilter.vatID, TzVATRateFrnFilter.dateFrom)]
		dateFrom = 13,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		vatperiodID = vatPeriodFID,
		Quote = quote,
		accountID = accountFID,
		AccountFID = accountFID,
		/// <summary>
		/// rate has nine aliases across the blocks in this enum, more than any other member. They
		/// are Rate, VATPercentage, Percent, VAT_Rate, SatzProzent, VATRate, Betrag, sUmsatz and
		/// PC_TAX.
		/// </summary>
		Rate = rate,
		VATAccount = accountCode,
		VATPercentage = rate,
		VATPeriodFID = vatPeriodFID,
		Account = accountFID,
		AccountNo = accountCode,
		Percent = rate,
		VATPeriod = vatPeriodFID,
		periodFID = vatPeriodFID,
		FromDate = dateFrom,
		InputTax = isInputTax,
		IsInputTax = isInputTax,
		VATPeriodID = vatPeriodFID,
		VATPeriodIDMFID = vatPeriodFID,
		VatPeriodFID = vatPeriodFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		AbacusVAT = quote,
		/// <summary>
		/// Code in this enum equals accountCode (4), while Code in TzVATFilter equals code (2), so
		/// the same alias name points to different columns depending on the enum.
		/// </summary>
		Code = accountCode,
		VALID_FROM = dateFrom,
		ValidFromDate = dateFrom,
		GL_Account = accountCode,
		VAT_Rate = rate,
		/// <summary>
		/// VAT_Percentage maps to quote (3), not to rate, while VAT_Rate maps to rate (2).
		/// </summary>
		VAT_Percentage = quote,
		VatFactor = quote,
		SatzProzent = rate,
		QuoteProzent = quote,
		TaxKindMnID = isInputTax,
		VATRate = rate,
		VATVATPeriodFID = vatPeriodFID,
		#endregion
		// Name des MWST-Assistenten (015 tzFormVATWizard): Vorsteuer der letzten Periode
		lastIsInputTax = lastisInputTax,
		// Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet (Satz und Anteil eines MWST-Codes aus der Buchung)
		Betrag = rate,
		/// <summary>
		/// sUmsatz maps to rate (2), like Betrag above, and fUmsAnteil maps to quote (3).
		/// </summary>
		sUmsatz = rate,
		fUmsAnteil = quote,
		// Satz und Anteil des neuen MWST-Codes der Massenänderung (015 TzFormMassChange)
		PC_TAX = rate,
		PC_DEDUCT = quote,
	}
}
