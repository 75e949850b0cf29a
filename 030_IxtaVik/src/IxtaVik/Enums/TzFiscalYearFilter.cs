/*
 * Describes the columns of the FiscalYear setup table as enum members. Each of the first sixteen
 * members carries its column name and field type (TzField) and a description with a required or
 * optional state. Link columns also carry a TzJoin to the key member of another filter enum.
 * Values are implicit, from fiscalYearID = 0 to yearStart = 15, and every later name is an alias
 * that reuses one of those values. TzFiscalYearFrnFilter, registered on the same table, exposes
 * columns of linked tables that are reached through the link columns here.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Tz filters for the fiscal year master datum.
	/// </summary>
	[TzSetupTable(TzTable.FiscalYear)]
	public enum TzFiscalYearFilter
	{
		/// <summary>
		/// Key column with value 0, so ID, Id, PKey, FYGUID, guid and every other alias set to
		/// fiscalYearID equal 0 and name this integer column.
		/// </summary>
		[TzDescription("FiscalYear unique identifier", TzRequieredState.requiered)]
		[TzField("fiscalYearID", TzFieldType.Integer1m)]
		fiscalYearID,

		/// <summary>
		/// clientFID (value 1) is one of three fields marked TzCoincedenceField, with dateFrom and
		/// dateUntil. It is also one of two joins, with userFID, that pass a TzRemoveConstraint
		/// argument.
		/// </summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzCoincedenceField]
		clientFID,

		/// <summary>
		/// The only required link column; clientFID, defBudgetFID, resultAccountFID and userFID are
		/// optional.
		/// </summary>
		[TzDescription("Link to default Number Range", TzRequieredState.requiered)]
		[TzField("defDocumentNumberFID", TzFieldType.Integer1m)]
		[TzJoin(TzNumRangeFilter.numRangeID)]
		defDocumentNumberFID,

		[TzDescription("Default valuation date", TzRequieredState.optional)]
		[TzField("defValuationDate", TzFieldType.Date)]
		defValuationDate,

		[TzDescription("Default use daily rates", TzRequieredState.optional)]
		[TzField("defUseDailyRates", TzFieldType.False)]
		defUseDailyRates,

		[TzDescription("Link to default budget", TzRequieredState.optional)]
		[TzField("defBudgetFID", TzFieldType.Integer1m)]
		[TzJoin(TzBudgetFilter.budgetID)]
		defBudgetFID,

		[TzDescription("Link to result Account", TzRequieredState.optional)]
		[TzField("resultAccountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID)]
		resultAccountFID,

		/// <summary>
		/// The only field here with extra TzField arguments and a TzLocalization entry.
		/// </summary>
		[TzDescription("FiscalYear name", TzRequieredState.optional)]
		[TzField("name", TzFieldType.String, 1, 24)]
		[TzLocalization(510131, "name")]
		name,

		/// <summary>
		/// The required fields are fiscalYearID, defDocumentNumberFID and the four date bounds.
		/// Each date bound names itself in TzXmlDateReplaceField.
		/// </summary>
		[TzDescription("FiscalYear date from", TzRequieredState.requiered)]
		[TzField("dateFrom", TzFieldType.Date)]
		[TzCoincedenceField]
		[TzXmlDateReplaceField(TzFiscalYearFilter.dateFrom)]
		dateFrom,

		[TzDescription("FiscalYear date until", TzRequieredState.requiered)]
		[TzField("dateUntil", TzFieldType.Date)]
		[TzCoincedenceField]
		[TzXmlDateReplaceField(TzFiscalYearFilter.dateUntil)]
		dateUntil,

		/// <summary>
		/// docdateFrom and docdateUntil (10 and 11) are columns separate from dateFrom and
		/// dateUntil (8 and 9). Aliases such as MinTransDate, PostFrom, fVATBeginDate and
		/// repBeginDate reach the doc dates, not the year bounds.
		/// </summary>
		[TzDescription("Date from which transactions can be created in FiscalYear", TzRequieredState.requiered)]
		[TzField("docdateFrom", TzFieldType.Date)]
		[TzXmlDateReplaceField(TzFiscalYearFilter.docdateFrom)]
		docdateFrom,

		[TzDescription("Date until which transactions can be created in FiscalYear", TzRequieredState.requiered)]
		[TzField("docdateUntil", TzFieldType.Date)]
		[TzXmlDateReplaceField(TzFiscalYearFilter.docdateUntil)]
		docdateUntil,

		[TzDescription("Shows is FiscalYear closed", TzRequieredState.optional)]
		[TzField("closedFlag", TzFieldType.False)]
		closedFlag,

		/// <summary>
		/// Joins with TzRemoveConstraint.Resolve, where clientFID uses Auto.
		/// TzFiscalYearFrnFilter.userName reads the user's name through this column.
		/// </summary>
		[TzDescription("Link to user which edit instance last time", TzRequieredState.optional)]
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		userFID,

		/// <summary>
		/// The only DateTime field; every other dated field here is typed Date.
		/// </summary>
		[TzDescription("Date of last instance modifying", TzRequieredState.optional)]
		[TzField("modifyDate", TzFieldType.DateTime)]
		[TzDateFieldIncrease(false)]
		modifyDate,

		/// <summary>
		/// Last column, value 15. A column inserted above it shifts the values of all later
		/// columns. Aliases are written symbolically, so they follow their targets.
		/// </summary>
		[TzDescription("Start value of the user's view data in FiscalYear", TzRequieredState.optional)]
		[TzField("yearStart", TzFieldType.Integer0)]
		yearStart,
		// Name des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance)
		nResultBalanceID = resultAccountFID,

		#region Aliasnamen (009_JalraRex)
		/// <summary>
		/// An alias takes its target's value but has no attributes of its own. For example,
		/// FromDate equals dateFrom (8), yet reading TzField from the FromDate field finds nothing.
		/// Formatting a shared value such as 8 may return any of its names.
		/// </summary>
		YearStart = yearStart,
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		DateFrom = dateFrom,
		DateUntil = dateUntil,
		FiscalYearID = fiscalYearID,
		ClientID = clientFID,
		ID = fiscalYearID,
		DefDateFrom = dateFrom,
		StartDate = dateFrom,
		ClientFID = clientFID,
		DefDateUntil = dateUntil,
		tzftDateUntil = dateUntil,
		DefaultBudget = defBudgetFID,
		FromDate = dateFrom,
		ValuationDate = defValuationDate,
		ToDate = dateUntil,
		flt_FID = fiscalYearID,
		tzftDateFrom = dateFrom,
		ClosedFlag = closedFlag,
		MinTransDate = docdateFrom,
		flt_Code = dateFrom,
		DocDateUntil = docdateUntil,
		Id = fiscalYearID,
		flt_ResultAccountFID = resultAccountFID,
		DateEnd = dateUntil,
		DefDocumentNumberFID = defDocumentNumberFID,
		DocDateFrom = docdateFrom,
		Entry_ID = fiscalYearID,
		MaxTransDate = docdateUntil,
		Name = name,
		flt_ClientFID = clientFID,
		Client = clientFID,
		DefNRID_ID = defDocumentNumberFID,
		FiscalYear = name,
		NumRangeFID = defDocumentNumberFID,
		flREC_ID = fiscalYearID,
		toDate = dateUntil,
		/// <summary>
		/// ClosingFiscalYearFID, like IsClosed, Locked, fClosed and Status, is closedFlag (12), so
		/// it addresses that flag column.
		/// </summary>
		ClosingFiscalYearFID = closedFlag,
		DateStart = dateFrom,
		DateTo = dateUntil,
		EndDate = dateUntil,
		FYGUID = fiscalYearID,
		ResultAccountFID = resultAccountFID,
		Start = dateFrom,
		UseDailyRates = defUseDailyRates,
		tzftClientID = clientFID,
		AccountFID = resultAccountFID,
		DateBegin = dateFrom,
		StopDate = dateUntil,
		clientID = clientFID,
		personFID = clientFID,
		BeginDate = dateFrom,
		Description = name,
		End = dateUntil,
		EntryNumber = defDocumentNumberFID,
		FY29_CloseYear = closedFlag,
		FYName = name,
		FirstDate = dateFrom,
		IsClosed = closedFlag,
		Locked = closedFlag,
		PerDateFrom = dateFrom,
		PerDateTo = dateUntil,
		PeriodBeg = dateFrom,
		PeriodEnd = dateUntil,
		UpdatedDate = modifyDate,
		UpdatedUserID = userFID,
		budgetFiscalYearFID = fiscalYearID,
		docDateFrom = docdateFrom,
		docDateUntil = docdateUntil,
		flNAME = name,
		fromDate = dateFrom,
		guid = fiscalYearID,
		tzPlanDefault = defBudgetFID,
		tzftFiscalYearID = fiscalYearID,
		tzftProfitAndLossAccountID = resultAccountFID,
		ClID = clientFID,
		ClientGUID = clientFID,
		ClientNum = clientFID,
		DocDateBegin = docdateFrom,
		DocDateEnd = docdateUntil,
		FIELDfiscalYearFID = fiscalYearID,
		FISCAL_YEAR_NAME = name,
		FYDateFrom = dateFrom,
		FYDateUntil = dateUntil,
		FYID = fiscalYearID,
		FiscalID = fiscalYearID,
		LastDate = dateUntil,
		PKey = fiscalYearID,
		ResultAccount = resultAccountFID,
		SourceClientFID = clientFID,
		Text = name,
		Timestamp = modifyDate,
		UntilDate = dateUntil,
		UserFID = userFID,
		accountFID = resultAccountFID,
		businessKindFID = clientFID,
		clientNr = clientFID,
		closeDate = dateUntil,
		endDate = dateUntil,
		fClosed = closedFlag,
		fVATBeginDate = docdateFrom,
		fVATEndDate = docdateUntil,
		fid_Client = clientFID,
		fiscalYear = name,
		flDEFBUDGET_ID = defBudgetFID,
		openDate = dateFrom,
		startDate = dateFrom,
		tzEndDate = dateUntil,
		tzID = fiscalYearID,
		tzStartDate = dateFrom,
		tzftTitle = name,
		// CheckDatabase ordnet die Geschäftsjahre nach Name und Beginn
		FISCAL_YEAR_PERIOD_TYPE = dateFrom,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Bezeichnung = name,
		VonDatum = dateFrom,
		BisDatum = dateUntil,
		Verein_Von = docdateFrom,
		Verein_Bis = docdateUntil,
		repBeginDate = docdateFrom,
		repEndDate = docdateUntil,
		#endregion
		// Namen, unter denen der Client (015) Beginn, Ende und Namen des Geschäftsjahrs liest
		FiscalYearBegin = dateFrom,
		FiscalYearEnd = dateUntil,
		SqlName = name,
		// Namen des Geschäftsjahrfensters (015 TzFormFiscalYearDetail) und der Berichtseigenschaften (TzReportCOAPeriodsPropertiesControl)
		PostFrom = docdateFrom,
		PostUntil = docdateUntil,
		Closed = closedFlag,
		AccountID = resultAccountFID,
		CreateDateTime = modifyDate,
		DateOpen = dateFrom,
		DateClose = dateUntil,
		// Namen, unter denen die Aufgaben-Maske (026 FormTask) Beginn und Namen des Geschäftsjahrs liest
		Acc_FromDate = dateFrom,
		Acc_FiscalYear_Name = name,

		// Geschäftsjahr-Assistent (015): die Felder, die er für das neue Jahr sendet
		IgnoreID = fiscalYearID,
		/// <summary>
		/// By value, these wizard names reach the following columns: BudgetDist is name (7),
		/// JournalAccess is dateFrom (8), ViewPermission is dateUntil (9), the CostCandDist pair
		/// are the doc dates (10 and 11), and Status is closedFlag (12).
		/// </summary>
		BudgetDist = name,
		JournalAccess = dateFrom,
		ViewPermission = dateUntil,
		CostCandDistReceipt = docdateFrom,
		CostCandDistIssue = docdateUntil,
		Status = closedFlag,
		// Spaltennamen der Sage-Migration (015 Target-Mapper)
		ResultAccID = resultAccountFID,
	}

	/// <summary>
	/// A second enum for the same table, with TzSetupTable's extra argument set to true. Its
	/// members are TzReference entries rather than columns. Each entry names a link field of
	/// TzFiscalYearFilter and the column of the linked filter that is read through it.
	/// </summary>
	[TzSetupTable(TzTable.FiscalYear, true)]
	public enum TzFiscalYearFrnFilter
	{
		[TzReference("accountCode", TzFiscalYearFilter.resultAccountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked result account", TzRequieredState.optional)]
		accountCode,

		/// <summary>
		/// clientName and clientGUID both go through clientFID, to the client's name and GUID
		/// respectively.
		/// </summary>
		[TzReference("clientName", TzFiscalYearFilter.clientFID, TzClientFilter.name)]
		[TzLocalization(3001, "client name")]
		clientName,

		/// <summary>
		/// The only member marked TzValidationField.
		/// </summary>
		[TzReference("userName", TzFiscalYearFilter.userFID, TzUserAccountFilter.name)]
		[TzDescription("Name of linked user", TzRequieredState.optional)]
		[TzValidationField]
		userName,

		/// <summary>
		/// Value 3, with no description or localization. The aliases ClientGUID, FKClientGUID,
		/// ClientFID, FISCAL_YEAR_FLT, WithAccounts and Acc_Client_GUID all share it.
		/// </summary>
		[TzReference("clientGUID", TzFiscalYearFilter.clientFID, TzClientFilter.GUID)]
		clientGUID,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientGUID = clientGUID,
		FKClientGUID = clientGUID,
		Client = clientName,
		/// <summary>
		/// ClientFID here is clientGUID (3), the linked GUID, while TzFiscalYearFilter.ClientFID is
		/// the integer clientFID (1). The same alias name therefore selects different columns in
		/// the two enums.
		/// </summary>
		ClientFID = clientGUID,
		UpdatedUserID = userName,
		UserID = userName,
		// CheckDatabase liest die Geschäftsjahre mit dem GUID ihres Mandanten
		FISCAL_YEAR_FLT = clientGUID,
		// TzFiscalYearManager: die Fremdspalten, mit denen der Cache des Servers die Geschäftsjahre führt
		WithAccounts = clientGUID,
		#endregion
		// Name des Geschäftsjahrfensters (015 TzFormFiscalYearDetail): Benutzer der letzten Änderung
		CreateUser = userName,
		// Name, unter dem die Aufgaben-Maske (026 FormTask) die Geschäftsjahre eines Mandanten sucht
		Acc_Client_GUID = clientGUID,
	}
}
