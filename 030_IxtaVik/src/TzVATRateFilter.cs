/*
 * Describes the VATRate table, where each row ties a VAT code (vatFID) to a VAT period
 * (vatPeriodFID) and adds an account, an input tax flag, a rate and a quote. vatFID and
 * vatPeriodFID are the members marked TzCoincedenceField. TzVATRateFrnFilter reads the VAT code's
 * own values back through vatFID, and account and period values through accountFID and
 * vatPeriodFID. TzVATFrnFilter in turn reads rate values through this table, so the two tables
 * refer to each other.
 */
namespace IxtaVik {
	[TzSetupTable(TzTable.VATRate)]
	public enum TzVATRateFilter {
		[TzDescription("VATRate unique identifier", TzRequieredState.requiered)]
		[TzField("vatRateID", TzFieldType.Integer1m)]
		vatRateID = 0,
		[TzDescription("Link to VAT", TzRequieredState.requiered)]
		[TzField("vatFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATFilter.vatID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		vatFID = 1,
		[TzDescription("Link to VAT period", TzRequieredState.requiered)]
		[TzField("vatPeriodFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATPeriodFilter.vatPeriodID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		vatPeriodFID = 2,
		/// <summary>
		/// accountFID joins TzAccountFilter.accountID without a TzRemoveConstraint, unlike the two
		/// links above, which use Auto.
		/// </summary>
		[TzDescription("Link to account", TzRequieredState.both)]
		[TzField("accountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID)]
		accountFID = 3,
		[TzDescription("Whether vat is input tax (used in reports)", TzRequieredState.both)]
		[TzField("isInputTax", TzFieldType.False)]
		isInputTax = 4,
		/// <summary>
		/// rate uses Decimal0 and quote uses Decimal100, the same pair used by
		/// TzVATFrnFilter.lastRate and lastQuote.
		/// </summary>
		[TzDescription("VAT rate", TzRequieredState.requiered)]
		[TzField("rate", TzFieldType.Decimal0)]
		rate = 5,
		[TzDescription("VAT quote(percentage)", TzRequieredState.optional)]
		[TzField("quote", TzFieldType.Decimal100)]
		quote = 6,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		VATAccountNo = accountFID,
		/// <summary>
		/// VATAccountNo, accountID, AccountFID and AccountID all map to accountFID (3).
		/// </summary>
		VATPeriodID = vatPeriodFID,
		vatperiodID = vatPeriodFID,
		VATR_VATPERIOD_ID = vatPeriodFID,
		accountID = accountFID,
		vatID = vatFID,
		AccountFID = accountFID,
		VATID = vatFID,
		VATR_VAT_ID = vatFID,
		VATRateFID = vatRateID,
		VAT_ISINPUT = isInputTax,
		VAT_OTHER = quote,
		VAT_RATE = rate,
		AccountID = accountFID,
		IsInputTax = isInputTax,
		VatFID = vatFID,
		VatPeriodFID = vatPeriodFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		MDP = quote,
		TaxKindMnID = isInputTax,
		VATPeriod_ID = vatPeriodFID,
		/// <summary>
		/// Vatrate_ID maps to vatFID (1), the VAT link, not to vatRateID (0).
		/// </summary>
		Vatrate_ID = vatFID,
		InputTax = isInputTax,
		Quote = quote,
		Rate = rate,
		#endregion
	}

	[TzSetupTable(TzTable.VATRate, true)]
	public enum TzVATRateFrnFilter {
		[TzReference("clientFID", TzVATRateFilter.vatFID, TzVATFilter.clientFID)]
		clientFID = 0,
		[TzReference("code", TzVATRateFilter.vatFID, TzVATFilter.code)]
		[TzDescription("Code of the VAT to which rate is linked", TzRequieredState.optional)]
		[TzValidationField]
		code = 1,
		[TzReference("description", TzVATRateFilter.vatFID, TzVATFilter.description)]
		description = 2,
		[TzReference("isInclusive", TzVATRateFilter.vatFID, TzVATFilter.isInclusive)]
		isInclusive = 3,
		[TzReference("accountCode", TzVATRateFilter.accountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked account", TzRequieredState.optional)]
		[TzValidationField]
		accountCode = 4,
		/// <summary>
		/// dateFrom reads the period's start through vatPeriodFID. It, code and accountCode are the
		/// three members here marked TzValidationField.
		/// </summary>
		[TzDescription("Date from of VAT Period to whihc rate is likned", TzRequieredState.optional)]
		[TzReference("dateFrom", TzVATRateFilter.vatPeriodFID, TzVATPeriodFilter.dateFrom)]
		[TzValidationField]
		[TzXmlDateReplaceField(TzFiscalYearFilter.dateFrom)]
		dateFrom = 5,
		/// <summary>
		/// currencyFID is read through accountFID from the account, not through vatFID from the VAT
		/// code.
		/// </summary>
		[TzReference("currencyFID", TzVATRateFilter.accountFID, TzAccountFilter.currencyFID)]
		currencyFID = 6,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		// VatPeriodsFinder baut daraus Vat(id, code); die Gruppen lesen denselben Code (VGD_VAT_NAME)
		VATR_VATNAME = code,
		// TzVATRateManager: die Periode des Satzes, bezeichnet über ihren Beginn (TzVATPeriodFilter.Code)
		VATPeriodCode = dateFrom,
		ClientFID = clientFID,
		VATLongName = description,
		VATP_CLIENT_ID = clientFID,
		clientID = clientFID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		VATrate = code,
		#endregion
	}
}
