/*
 * Describes the columns of the UserFiscalYear setup table in two enums. TzUserFiscalYearFilter
 * lists the stored fields, each marked with TzField. TzUserFiscalYearFrnFilter is marked with the
 * extra true flag on TzSetupTable and lists values reached through TzReference, by following one
 * of those fields into another table. Each reference names a member of the first enum as its link,
 * so renumbering or removing a field there also affects the second enum. Both enums end with alias
 * names whose values equal existing members, so an alias adds no column and shares its target's
 * integer.
 */
namespace IxtaVik {
	/// <summary>
	/// The primary members take every value from 0 to 20 with no gaps. A new field should take 21,
	/// because each lower value is already used by a field that the aliases below also point at.
	/// </summary>
	[TzSetupTable(TzTable.UserFiscalYear)]
	public enum TzUserFiscalYearFilter {
		/// <summary>
		/// ID, UserFiscalYearID and the other identifier aliases below all resolve to this value,
		/// 0.
		/// </summary>
		[TzField("UserFiscalYearID", TzFieldType.Integer1m)]
		userFiscalYearID = 0,
		/// <summary>
		/// userFID and fiscalYearFID are the only members here marked TzCoincedenceField. Both join
		/// with TzRemoveConstraint.Auto, while every number range link below uses
		/// TzRemoveConstraint.Resolve.
		/// </summary>
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		userFID = 1,
		/// <summary>
		/// Four aliases resolve to this value 2: FiscalYearFID, FiscalYearID, FiscalyearID and
		/// FiscalYear. Two of them differ only in letter case, which C# allows because member names
		/// are case-sensitive.
		/// </summary>
		[TzField("fiscalYearFID", TzFieldType.Integer1m)]
		[TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		fiscalYearFID = 2,
		/// <summary>
		/// The nine default number range fields, values 3 to 11, all join the same target,
		/// TzNumRangeFilter.numRangeID. Their joins differ only in the extra string argument (SN,
		/// CN, PIN and so on), and each of those strings appears once.
		/// </summary>
		[TzDescription("Default number range of Simple Transction", TzRequieredState.optional)]
		[TzField("defSimpleNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "SN", TzRemoveConstraint.Resolve)]
		defSimpleNumRangeFID = 3,
		[TzDescription("Default number range of Compund Transction", TzRequieredState.optional)]
		[TzField("defCompoundNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "CN", TzRemoveConstraint.Resolve)]
		defCompoundNumRangeFID = 4,
		[TzDescription("Default number range of Purchase Invoice", TzRequieredState.optional)]
		[TzField("defPurchaseInvoiceNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "PIN", TzRemoveConstraint.Resolve)]
		defPurchaseInvoiceNumRangeFID = 5,
		[TzDescription("Default number range of Sales Invoice", TzRequieredState.optional)]
		[TzField("defSalesInvoiceNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "SIN", TzRemoveConstraint.Resolve)]
		defSalesInvoiceNumRangeFID = 6,
		[TzDescription("Default number range of Purchase Manual Payment", TzRequieredState.optional)]
		[TzField("defPurchaseManualNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "PMN", TzRemoveConstraint.Resolve)]
		defPurchaseManualNumRangeFID = 7,
		[TzDescription("Default number range of Sales Manual Payment", TzRequieredState.optional)]
		[TzField("defSalesManualNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "SMN", TzRemoveConstraint.Resolve)]
		defSalesManualNumRangeFID = 8,
		[TzDescription("Default number range of Purchase Payment Run", TzRequieredState.optional)]
		[TzField("defPurchasePaymentRunNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "PPRN", TzRemoveConstraint.Resolve)]
		defPurchasePaymentRunNumRangeFID = 9,
		[TzDescription("Default number range of Sales  Payment Run", TzRequieredState.optional)]
		[TzField("defSalesPaymentRunNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "SPRN", TzRemoveConstraint.Resolve)]
		defSalesPaymentRunNumRangeFID = 10,
		[TzDescription("Default number range of ESR Payment", TzRequieredState.optional)]
		[TzField("defESRPaymentNumRangeFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID, "EPN", TzRemoveConstraint.Resolve)]
		defESRPaymentNumRangeFID = 11,
		/// <summary>
		/// The nine currentView fields, values 12 to 20, use TzFieldType.Integer0 rather than
		/// Integer1m and carry no join. All nine share one description text, so that text does not
		/// tell them apart.
		/// </summary>
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDateDataEmployee", TzFieldType.Integer0)]
		currentViewDateDataEmployee = 12,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataAccounting", TzFieldType.Integer0)]
		currentViewDataAccounting = 13,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataCarrier", TzFieldType.Integer0)]
		currentViewDataCarrier = 14,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataCountry", TzFieldType.Integer0)]
		currentViewDataCountry = 15,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataCreditor", TzFieldType.Integer0)]
		currentViewDataCreditor = 16,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataCustomer", TzFieldType.Integer0)]
		currentViewDataCustomer = 17,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataForwarder", TzFieldType.Integer0)]
		currentViewDataForwarder = 18,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDataWarehouse", TzFieldType.Integer0)]
		currentViewDataWarehouse = 19,
		[TzDescription("Current view data of the user in the fiscal year", TzRequieredState.optional)]
		[TzField("currentViewDateDataPrice", TzFieldType.Integer0)]
		currentViewDateDataPrice = 20,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FiscalYearFID = fiscalYearFID,
		/// <summary>
		/// UserFID, UserID and User all equal userFID (1). Because several names share that value,
		/// Enum.ToString on it may return any one of them rather than userFID.
		/// </summary>
		UserFID = userFID,
		ID = userFiscalYearID,
		UserID = userFID,
		FiscalYearID = fiscalYearFID,
		FiscalyearID = fiscalYearFID,
		/// <summary>
		/// The creditor alias maps to the purchase invoice field (5) and the debitor alias maps to
		/// the sales invoice field (6).
		/// </summary>
		DefNumRangeInvoiceCreditor = defPurchaseInvoiceNumRangeFID,
		DefNumRangeInvoiceDebitor = defSalesInvoiceNumRangeFID,
		FiscalYear = fiscalYearFID,
		User = userFID,
		UserFiscalYearID = userFiscalYearID,
		CurrentViewDateDataEmployee = currentViewDateDataEmployee,
		CurrentViewDataAccounting = currentViewDataAccounting,
		CurrentViewDataCarrier = currentViewDataCarrier,
		CurrentViewDataCountry = currentViewDataCountry,
		CurrentViewDataCreditor = currentViewDataCreditor,
		CurrentViewDataCustomer = currentViewDataCustomer,
		CurrentViewDataForwarder = currentViewDataForwarder,
		CurrentViewDataWarehouse = currentViewDataWarehouse,
		CurrentViewDateDataPrice = currentViewDateDataPrice,
		// Nummernkreis der Zahlung aus dem Auszug (009 Paymtran: bucht wie ein Zahlungslauf)
		NumRangeCashReceiptDebitorID = defSalesPaymentRunNumRangeFID,
		/// <summary>
		/// This creditor alias maps to the purchase payment run field (9), and the debitor alias
		/// just above maps to the sales payment run field (10).
		/// </summary>
		NumRangeCashReceiptCreditorID = defPurchasePaymentRunNumRangeFID,
		#endregion
	}

	/// <summary>
	/// Each TzReference member takes two arguments after its name: first a link field of
	/// TzUserFiscalYearFilter, then a member of another table's enum that is read through that
	/// link.
	/// </summary>
	[TzSetupTable(TzTable.UserFiscalYear, true)]
	public enum TzUserFiscalYearFrnFilter {
		/// <summary>
		/// clientFID and clientName both go through fiscalYearFID. clientName takes its value from
		/// TzFiscalYearFrnFilter rather than from TzFiscalYearFilter.
		/// </summary>
		[TzReference("clientFID", TzUserFiscalYearFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
		clientFID = 0,
		[TzReference("clientName", TzUserFiscalYearFilter.fiscalYearFID, TzFiscalYearFrnFilter.clientName)]
		[TzLocalization(3001, "client name", null)]
		clientName = 1,
		/// <summary>
		/// userName and userLogin both go through userFID. clientName and userName are the only
		/// members here with TzLocalization, using ids 3001 and 3072.
		/// </summary>
		[TzReference("userName", TzUserFiscalYearFilter.userFID, TzUserAccountFilter.name)]
		[TzLocalization(3072, "user name", null)]
		userName = 2,
		[TzReference("userLogin", TzUserFiscalYearFilter.userFID, TzUserAccountFilter.login)]
		userLogin = 3,
		[TzReference("dateFrom", TzUserFiscalYearFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
		dateFrom = 4,
		/// <summary>
		/// The CurrNum members, values 5 to 13, pair each default number range field with
		/// TzNumRangeFilter.currNum, in the same order as fields 3 to 11. Each value here is
		/// therefore its field's value plus two; for example, defESRPaymentCurrNum 13 goes with
		/// defESRPaymentNumRangeFID 11.
		/// </summary>
		[TzReference("defSimpleCurrNum", TzUserFiscalYearFilter.defSimpleNumRangeFID, TzNumRangeFilter.currNum)]
		defSimpleCurrNum = 5,
		[TzReference("defCompoundCurrNum", TzUserFiscalYearFilter.defCompoundNumRangeFID, TzNumRangeFilter.currNum)]
		defCompoundCurrNum = 6,
		[TzReference("defPurchaseInvoiceCurrNum", TzUserFiscalYearFilter.defPurchaseInvoiceNumRangeFID, TzNumRangeFilter.currNum)]
		defPurchaseInvoiceCurrNum = 7,
		[TzReference("defSalesInvoiceCurrNum", TzUserFiscalYearFilter.defSalesInvoiceNumRangeFID, TzNumRangeFilter.currNum)]
		defSalesInvoiceCurrNum = 8,
		[TzReference("defPurchaseManualCurrNum", TzUserFiscalYearFilter.defPurchaseManualNumRangeFID, TzNumRangeFilter.currNum)]
		defPurchaseManualCurrNum = 9,
		[TzReference("defSalesManualCurrNum", TzUserFiscalYearFilter.defSalesManualNumRangeFID, TzNumRangeFilter.currNum)]
		defSalesManualCurrNum = 10,
		[TzReference("defPurchasePaymentRunCurrNum", TzUserFiscalYearFilter.defPurchasePaymentRunNumRangeFID, TzNumRangeFilter.currNum)]
		defPurchasePaymentRunCurrNum = 11,
		[TzReference("defSalesPaymentRunCurrNum", TzUserFiscalYearFilter.defSalesPaymentRunNumRangeFID, TzNumRangeFilter.currNum)]
		defSalesPaymentRunCurrNum = 12,
		[TzReference("defESRPaymentCurrNum", TzUserFiscalYearFilter.defESRPaymentNumRangeFID, TzNumRangeFilter.currNum)]
		defESRPaymentCurrNum = 13,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientFID = clientFID,
		ClientID = clientFID,
		/// <summary>
		/// These alias names also exist in TzUserFiscalYearFilter. Here they resolve to the currNum
		/// references (7 and 8), not to the range ID fields (5 and 6), so the enum type decides
		/// which column is meant.
		/// </summary>
		DefNumRangeInvoiceCreditor = defPurchaseInvoiceCurrNum,
		DefNumRangeInvoiceDebitor = defSalesInvoiceCurrNum,
		FilterLogin = userLogin,
		#endregion
	}
}
