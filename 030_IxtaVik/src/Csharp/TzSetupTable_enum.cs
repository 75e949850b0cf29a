using System;


namespace IxtaVik
{
	#region Row(s) TzRecurrentPostingFilter
	/// <summary>
    /// Implements filter for table RecurrentPosting
    /// </summary>
	[TzSetupTable(TzTable.RecurrentPosting)]
	public enum TzRecurrentPostingFilter
	{
		/// <summary>Recurrent posting unique identifier</summary>
		[TzDescription("Recurrent posting unique identifier", TzRequieredState.optional)]
		[TzField("recurrentPostingID", TzFieldType.Guid) ]
		recurrentPostingID = 0,
		/// <summary>Link to transaction</summary>
		[TzDescription("Link to transaction", TzRequieredState.requiered)]
		[TzField("recurrentTransactionFID", TzFieldType.Guid), TzJoin(TzRecurrentTransactionFilter.recurrentTransactionID, TzRemoveConstraint.Auto), TzExportField(TzExportFieldKind.AlwaysExportable)]
		recurrentTransactionFID = 1,
		/// <summary>Link toorigin  invoice</summary>
		[TzDescription("Link toorigin  invoice", TzRequieredState.requiered)]
		[TzField("invoiceFID", TzFieldType.Guid), TzJoin(TzInvoiceFilter.invoiceID, TzRemoveConstraint.Abort), TzExportField(TzExportFieldKind.AlwaysExportable)]
		invoiceFID = 2,
		/// <summary>Link to account</summary>
		[TzDescription("Link to account", TzRequieredState.requiered)]
		[TzField("accountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID)]
		accountFID = 3,
		/// <summary>Link to contra account if  = -1 then 'Div.'</summary>
		[TzDescription("Link to contra account if  = -1 then 'Div.'", TzRequieredState.both)]
		[TzField("contraAccountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID, "Contra")]
		contraAccountFID = 4,
		/// <summary>Link to cost center</summary>
		[TzDescription("Link to cost center", TzRequieredState.both)]
		[TzField("costCenterFID", TzFieldType.Integer1m), TzJoin(TzCostCenterFilter.costcenterID)]
		costCenterFID = 5,
		/// <summary>Amount of posting</summary>
		[TzDescription("Amount of posting", TzRequieredState.requiered)]
		[TzField("amount", TzFieldType.Decimal0)]
		amount = 6,
		/// <summary>Amount of recurrent posting in foreign currency</summary>
		[TzDescription("Amount of recurrent posting in foreign currency", TzRequieredState.requiered)]
		[TzField("fcAmount", TzFieldType.Decimal0)]
		fcAmount = 7,
		/// <summary>Exchange rate of recurrent posting (If posting in foreign currency)</summary>
		[TzDescription("Exchange rate of recurrent posting (If posting in foreign currency)", TzRequieredState.both)]
		[TzField("exchangeRate", TzFieldType.Decimal1)]
		exchangeRate = 8,
		/// <summary>Recurrent posting text</summary>
		[TzDescription("Recurrent posting text", TzRequieredState.optional)]
		[TzField("text", TzFieldType.String, 0, 255), TzAnonymizedField()]
		text = 9,
		/// <summary>Free code of posting</summary>
		[TzDescription("Free code of posting", TzRequieredState.optional)]
		[TzField("freeCode", TzFieldType.String, 0, 13), TzLocalizationAttribute(34619, "free code"), TzAnonymizedField()]
		freeCode = 10,
		/// <summary>Shows is posting debit (true = 1) or credit (false = 0)</summary>
		[TzDescription("Shows is posting debit (true = 1) or credit (false = 0)", TzRequieredState.requiered)]
		[TzField("isDebit", TzFieldType.False)]
		isDebit = 11,
		/// <summary>Index of recurrent posting within recurrent transaction</summary>
		[TzDescription("Index of recurrent posting within recurrent transaction", TzRequieredState.both)]
		[TzField("postingIndex", TzFieldType.Integer0)]
		postingIndex = 12,
		/// <summary>Type of posting(Compound = 1, Invoice = 2, Payment = 3, WriteOff = 4, Discount = 5, Fee = 6, Difference = 7, SubPosting = 8)</summary>
		[TzDescription("Type of posting(Compound = 1, Invoice = 2, Payment = 3, WriteOff = 4, Discount = 5, Fee = 6, Difference = 7, SubPosting = 8)", TzRequieredState.requiered)]
		[TzField("postingTypeFID", TzFieldType.Integer1)]
		postingTypeFID = 13,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		AccountFID = accountFID,
		Amount = amount,
		CurrencyRate = exchangeRate,
		FCAmount = fcAmount,
		InvoiceFID = invoiceFID,
		IsDebit = isDebit,
		PositionNumber = postingIndex,
		TransactionPositionNumber = postingIndex,
		RecurrentPostingID = recurrentPostingID,
		RecurrentTransactionFID = recurrentTransactionFID,
		Title = text,
		repostAmount = amount,
		repostCostCenter = costCenterFID,
		ExchangeRate = exchangeRate,
		repostExchangeRate = exchangeRate,
		repostFCAmount = fcAmount,
		DebitCreditFlag = isDebit,
		repostDebitCredit = isDebit,
		PostingTypeFID = postingTypeFID,
		TransactionID = recurrentTransactionFID,
		TextTrimmed = text,
		// Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor)
		repostReferenceFID = postingTypeFID,
		repostAccountCode = accountFID,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Abgrenzungszeile (Konto aus dem Kopf: accountFID -1, TzRecurrentPostingClass)
		PostingClassFID = accountFID,
	}
	#endregion
	#region Row(s) TzRecurrentPostingFrnFilter
	/// <summary>
    /// Implements filter for table RecurrentPosting with foreign keys
    /// </summary>
	[TzSetupTable(TzTable.RecurrentPosting, true)]
	public enum TzRecurrentPostingFrnFilter
	{
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("clientFID", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.clientFID)]
		clientFID = 0,
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("fiscalYearFID", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFrnFilter.fiscalYearFID)]
		invoiceFiscalYearFID = 1,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("dateValue", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.dateValue)]
		dateValue = 2,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("dateFrom", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.dateFrom)]
		dateFrom = 3,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("dateUntil", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.dateUntil)]
		dateUntil = 4,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("docType", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.docType), TzLocalizationAttribute(34600, "Doc. type")]
		docType = 5,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("modifyDate", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFilter.modifyDate)]
		modifyDate = 6,
		/// <summary>Name of linked user</summary>
		[TzReference("userName", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFrnFilter.userName)]
		[TzDescription("Name of linked user", TzRequieredState.optional), TzLocalizationAttribute(34620, "user name")]
		userName = 7,
		/// <summary>Number of linked invoice party</summary>
		[TzReference("partyNum", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyNum)]
		[TzDescription("Number of linked invoice party", TzRequieredState.optional), TzValidationField()]
		partyNum = 8,
		/// <summary>Name of linked invoice party</summary>
		[TzReference("partyName", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyName)]
		[TzDescription("Name of linked invoice party", TzRequieredState.optional)]
		partyName = 9,
		/// <summary>Short name of linked invoice party</summary>
		[TzReference("partyShortName", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFrnFilter.partyShortName)]
		[TzDescription("Short name of linked invoice party", TzRequieredState.optional)]
		partyShortName = 10,
		/// <summary>Number of linked invoice</summary>
		[TzReference("invoiceNum", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFilter.invoiceNum)]
		[TzDescription("Number of linked invoice", TzRequieredState.optional), TzValidationField()]
		invoiceNum = 11,
		/// <summary>Free Number of linked invoice</summary>
		[TzReference("freeInvoiceNum", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFilter.freeInvoiceNum)]
		[TzDescription("Free Number of linked invoice", TzRequieredState.optional), TzValidationField()]
		freeInvoiceNum = 12,
		/// <summary>Text of linked invoice</summary>
		[TzReference("invoiceText", TzRecurrentPostingFilter.invoiceFID, TzInvoiceFilter.text)]
		[TzDescription("Text of linked invoice", TzRequieredState.optional), TzValidationField()]
		invoiceText = 13,
		/// <summary>Reference field instead of costCenterFID</summary>
		[TzReference("costCenterCode", TzRecurrentPostingFilter.costCenterFID, TzCostCenterFilter.code)]
		costCenterCode = 14,
		/// <summary>Reference field instead of accountFID</summary>
		[TzReference("currencyFID", TzRecurrentPostingFilter.accountFID, TzAccountFilter.currencyFID)]
		currencyFID = 15,
		/// <summary>Reference field instead of accountFID</summary>
		[TzReference("currencyCode", TzRecurrentPostingFilter.accountFID, TzAccountFrnFilter.currencyCode)]
		currencyCode = 16,
		/// <summary>Code of linked account</summary>
		[TzReference("accountCode", TzRecurrentPostingFilter.accountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked account", TzRequieredState.optional), TzValidationField()]
		accountCode = 17,
		/// <summary>Reference field instead of accountFID</summary>
		[TzReference("accountName", TzRecurrentPostingFilter.accountFID, TzAccountFrnFilter.name)]
		accountName = 18,
		/// <summary>Reference field instead of contraAccountFID</summary>
		[TzReference("contraAccount", "IsNull(<?>, 'Div.')", TzRecurrentPostingFilter.contraAccountFID, TzAccountFrnFilter.code)]
		contraAccount = 19,
		/// <summary>Reference field instead of accountFID</summary>
		[TzReference("currencyUnit", TzRecurrentPostingFilter.accountFID, TzAccountFrnFilter.currencyUnit)]
		currencyUnit = 20,
		/// <summary>Indicates is it debit or credit amount</summary>
		[TzField("debitAmount", TzFieldType.Decimal1, TzCriteriaFilter.recurrentDebitAmount)]
		debitAmount = 21,
		/// <summary>Indicates is it debit or credit amount</summary>
		[TzField("creditAmount", TzFieldType.Decimal1, TzCriteriaFilter.recurrentCreditAmount)]
		creditAmount = 22,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("deferralAccountCode", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFrnFilter.deferralAccountCode)]
		deferralAccountCode = 23,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("accrualAccountCode", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFrnFilter.accrualAccountCode)]
		accrualAccountCode = 24,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("isExecuted", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFrnFilter.isExecuted)]
		isExecuted = 25,
		/// <summary>Reference field instead of recurrentTransactionFID</summary>
		[TzReference("transactionPersonRoleFID", TzRecurrentPostingFilter.recurrentTransactionFID, TzRecurrentTransactionFrnFilter.personRoleFID)]
		transactionPersonRoleFID = 26,
		/// <summary>Date of last executin</summary>
		[TzField("lastExecutionDate", TzFieldType.SqlDateMin, TzCriteriaFilter.recurrent_lastExecutionDate)]
		lastExecutionDate = 27,
		/// <summary>Amount of invoice with accruals</summary>
		[TzField("accrualAmount", TzFieldType.Decimal0, TzCriteriaFilter.recurrent_accrualAmount)]
		accrualAmount = 28,
		/// <summary>FC Amount of invoice with accruals</summary>
		[TzField("accrualFCAmount", TzFieldType.Decimal0, TzCriteriaFilter.recurrent_accrualFCAmount)]
		accrualFCAmount = 29,
		[TzField("docNum", TzFieldType.Integer1m, false)]
		docNum = 30,
		[TzField("numRangeFID", TzFieldType.Integer1m, false)]
		numRangeFID = 31,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		AccountNr = accountCode,
		AccountTitle = accountName,
		Client = clientFID,
		CurrencySymbol = currencyCode,
		CurrencyUnit = currencyUnit,
		StartDate = dateFrom,
		AutomaticEndDate = dateUntil,
		EndDate = dateUntil,
		PostingDate = dateValue,
		LastRunDate = lastExecutionDate,
		AccountCodeTrimmed = accountCode,
		repostfrnAccountName = accountName,
		CostCenterCode = costCenterCode,
		CurrencyCodeTrimmed = currencyCode,
		CurrencyFID = currencyFID,
		FromDate = dateFrom,
		ToDate = dateUntil,
		DocNum = docNum,
		FreeInvoiceNum = freeInvoiceNum,
		InvoiceNum = invoiceNum,
		ExecutionDate = lastExecutionDate,
		EditNumberFID = numRangeFID,
		TransactionPersonRoleFID = transactionPersonRoleFID,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate)
		ContraFinancialAccountCodeTrimmed = contraAccount,
	}
	#endregion
	#region Row(s) TzRecurrentTransactionFilter
	/// <summary>
    /// Implements filter for table RecurrentTransaction
    /// </summary>
	[TzSetupTable(TzTable.RecurrentTransaction)]
	public enum TzRecurrentTransactionFilter
	{
		/// <summary>Recurrent transaction unique identifier</summary>
		[TzDescription("Recurrent transaction unique identifier", TzRequieredState.requiered)]
		[TzField("recurrentTransactionID", TzFieldType.Guid)]
		recurrentTransactionID = 0,
		/// <summary>Link to Client</summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		clientFID = 1,
		/// <summary>Link to user which edit recurrent transaction last time</summary>
		[TzDescription("Link to user which edit recurrent transaction last time", TzRequieredState.optional)]
		[TzField("userFID", TzFieldType.Integer1m), TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		userFID = 2,
		/// <summary>Recurrent transaction document type</summary>
		[TzDescription("Recurrent transaction document type", TzRequieredState.optional)]
		[TzField("docType", TzFieldType.String, 0, 2)]
		docType = 3,
		/// <summary>Begin Date of recurrent transaction</summary>
		[TzDescription("Begin Date of recurrent transaction", TzRequieredState.both)]
		[TzField("dateFrom", TzFieldType.SqlDateMin)]
		dateFrom = 4,
		/// <summary>End Date of recurrent transaction</summary>
		[TzDescription("End Date of recurrent transaction", TzRequieredState.both)]
		[TzField("dateUntil", TzFieldType.SqlDateMin)]
		dateUntil = 5,
		/// <summary>Value Date of recurrent transaction</summary>
		[TzDescription("Value Date of recurrent transaction", TzRequieredState.both)]
		[TzField("dateValue", TzFieldType.SqlDateMin), TzLocalizationAttribute(35702, "value date")]
		dateValue = 6,
		/// <summary>Date of last recurrent transaction modifying</summary>
		[TzDescription("Date of last recurrent transaction modifying", TzRequieredState.optional)]
		[TzField("modifyDate", TzFieldType.DateTime), TzDateFieldIncrease(false)]
		modifyDate = 7,
		/// <summary>Link to deferral account which will used in posting</summary>
		[TzDescription("Link to deferral account which will used in posting", TzRequieredState.optional)]
		[TzField("deferralAccountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID, "Deferral")]
		deferralAccountFID = 8,
		/// <summary>Link to accrual account which will used in posting</summary>
		[TzDescription("Link to accrual account which will used in posting", TzRequieredState.optional)]
		[TzField("accrualAccountFID", TzFieldType.Integer1m), TzJoin(TzAccountFilter.accountID, "Accrual")]
		accrualAccountFID = 9,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		rtrClientFID = clientFID,
		beginDate_val = dateFrom,
		StartDate = dateFrom,
		EndDate = dateUntil,
		endDate_val = dateUntil,
		PostingDate = dateValue,
		valueDate_val = dateValue,
		GID = recurrentTransactionID,
		RecTranID = recurrentTransactionID,
		RecurrentTransactionID = recurrentTransactionID,
		UserFID = userFID,
		TransactionID = recurrentTransactionID,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Abgrenzungskonten (Reihenfolge des Konstruktors von TzRecurrentTransaction)
		RoundingTypeFID = deferralAccountFID,
		RoundingModeFID = accrualAccountFID,
	}
	#endregion
	#region Row(s) TzRecurrentTransactionFrnFilter
	/// <summary>
    /// Implements filter for table RecurrentTransaction with foreign keys
    /// </summary>
	[TzSetupTable(TzTable.RecurrentTransaction, true)]
	public enum TzRecurrentTransactionFrnFilter
	{
		/// <summary>Name of linked user</summary>
		[TzReference("userName", TzRecurrentTransactionFilter.userFID, TzUserAccountFilter.name)]
		[TzDescription("Name of linked user", TzRequieredState.optional), TzValidationField(), TzLocalizationAttribute(510135, "user name")]
		userName = 0,
		/// <summary>Code of linked deferral account</summary>
		[TzReference("deferralAccountCode", "IsNull(<?>, '')", TzRecurrentTransactionFilter.deferralAccountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked deferral account", TzRequieredState.optional), TzValidationField()]
		deferralAccountCode = 1,
		/// <summary>Code of linked accrual account</summary>
		[TzReference("accrualAccountCode", "IsNull(<?>, '')", TzRecurrentTransactionFilter.accrualAccountFID, TzAccountFrnFilter.code)]
		[TzDescription("Code of linked accrual account", TzRequieredState.optional), TzValidationField()]
		accrualAccountCode = 2,
		/// <summary>Previously Begin Date of recurrent transaction(stay for compatibility)</summary>
		[TzDescription("Previously Begin Date of recurrent transaction(stay for compatibility)", TzRequieredState.requiered), TzValidationField(), TzField("beginDate", TzFieldType.String, 0, 64, false)]
		beginDate = 3,
		/// <summary>Previously End Date of recurrent transaction(stay for compatibility)</summary>
		[TzDescription("Previously End Date of recurrent transaction(stay for compatibility)", TzRequieredState.requiered), TzField("endDate", TzFieldType.String, 0, 64, false), TzValidationField()]
		endDate = 4,
		/// <summary>Previously Value Date of recurrent transaction(stay for compatibility)</summary>
		[TzDescription("Previously Value Date of recurrent transaction(stay for compatibility)", TzRequieredState.requiered), TzField("valueDate", TzFieldType.String, 0, 64, false), TzValidationField()]
		valueDate = 5,
		[TzField("isExecuted", TzFieldType.False, TzCriteriaFilter.recurrent_Executed)]
		isExecuted = 6,
		[TzField("isGenerated", TzFieldType.False, TzCriteriaFilter.recurrent_Generated)]
		isGenerated = 7,
		[TzField("personRoleFID", TzFieldType.Integer1, TzCriteriaFilter.recurrent_personRoleFID)]
		personRoleFID = 8,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		rertrnIsGenerated = isGenerated,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Konto der Abgrenzungszeile im Soll (transitorische Passiven) und im Haben (transitorische Aktiven), wie TzRecurrentTransaction.GetPostings
		DebitAccountCodeTrimmed = accrualAccountCode,
		CreditAccountCodeTrimmed = deferralAccountCode,
	}
	#endregion
	#region Row(s) TzRecurrentTransactionLinkFilter
	/// <summary>
    /// Implements filter for table RecurrentTransactionLink
    /// </summary>
	[TzSetupTable(TzTable.RecurrentTransactionLink)]
	public enum TzRecurrentTransactionLinkFilter
	{
		/// <summary>Recurrent transaction unique identifier</summary>
		[TzDescription("Recurrent transaction unique identifier", TzRequieredState.requiered)]
		[TzField("recurrentTransactionLinkID", TzFieldType.Guid)]
		recurrentTransactionLinkID = 0,
		/// <summary>Link to generated transaction</summary>
		[TzDescription("Link to generated transaction", TzRequieredState.optional)]
		[TzField("transactionFID", TzFieldType.Guid), TzJoin(TzTransactionFilter.transactionID, TzRemoveConstraint.Auto)]
		transactionFID = 1,
		/// <summary>Link to recurrent transaction</summary>
		[TzDescription("Link to recurrent transaction", TzRequieredState.optional)]
		[TzField("recurrentTransactionFID", TzFieldType.Guid), TzJoin(TzRecurrentTransactionFilter.recurrentTransactionID, TzRemoveConstraint.Auto)]
		recurrentTransactionFID = 2,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		RecurrentTransactionFID = recurrentTransactionFID,
		TransactionFID = transactionFID,
		transactionID = transactionFID,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): die erzeugende wiederkehrende Buchung
		PostingID = recurrentTransactionFID,
	}
	#endregion
	#region Row(s) TzRecurrentTransactionLinkFrnFilter
	/// <summary>
    /// Implements filter for table RecurrentTransactionLink with foreign keys
    /// </summary>
	[TzSetupTable(TzTable.RecurrentTransactionLink, true)]
	public enum TzRecurrentTransactionLinkFrnFilter
	{
		/// <summary>Reference field instead of transactionFID</summary>
		[TzReference("clientFID", TzRecurrentTransactionLinkFilter.transactionFID, TzTransactionFrnFilter.clientFID)]
		clientFID = 0,
		/// <summary>Reference field instead of transactionFID</summary>
		[TzReference("fiscalYearFID", TzRecurrentTransactionLinkFilter.transactionFID, TzTransactionFilter.fiscalYearFID)]
		fiscalYearFID = 1,
		/// <summary>Reference field instead of transactionFID</summary>
		[TzReference("docDate", TzRecurrentTransactionLinkFilter.transactionFID, TzTransactionFilter.docDate)]
		docDate = 2,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		FiscalYear = fiscalYearFID,
	}
	#endregion
	#region Row(s) TzReminderDataView
	/// <summary>
    /// Implements filter for table RemindersDetails
    /// </summary>
	public enum TzReminderDataView
	{
		/// <summary>Reminder unique identifier</summary>
		[TzItem(TzReminderFilter.reminderID), TzSelectField(true)]
		reminderID = 0,
		/// <summary>Number of linked party</summary>
		[TzItem(TzReminderFrnFilter.partyNum), TzSelectField(true, 0), TzOrderField(TzReminderDataView.currencyCode), TzCriteriaField(TzFilterDependentType.Client)]
		partyNum = 1,
		/// <summary>Name of linked party</summary>
		[TzItem(TzReminderFrnFilter.partyName), TzSelectField(false), TzOrderField(TzReminderDataView.currencyCode), TzTextCriteria(TzFilterDependentType.Client)]
		partyName = 2,
		/// <summary>Short name of linked party</summary>
		[TzItem(TzReminderFrnFilter.partyShortName), TzSelectField(true, 1), TzOrderField(TzReminderDataView.currencyCode), TzTextCriteria(TzFilterDependentType.Client)]
		partyShortName = 3,
		/// <summary>Date of reminder</summary>
		[TzItem(TzReminderFilter.reminderDate), TzSelectField(true, 3), TzOrderField(true, false), TzDateTimeJockerCriteria()]
		reminderDate = 4,
		/// <summary>Reminder level</summary>
		[TzItem(TzReminderFilter.reminderLevel), TzSelectField(true, 4), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		reminderLevel = 5,
		/// <summary>Shows was reminder printed (true = 1)</summary>
		[TzItem(TzReminderFilter.isPrinted), TzSelectField(true, 5), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		isPrinted = 6,
		/// <summary>Code of linked currency</summary>
		[TzItem(TzReminderFrnFilter.currencyCode), TzSelectField(true, 2), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		currencyCode = 7,
		/// <summary>Free party number</summary>
		[TzItem(TzReminderFrnFilter.freePartyNum), TzSelectField(false), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		freePartyNum = 8,
		/// <summary>Party country</summary>
		[TzItem(TzReminderFrnFilter.partyCountry), TzSelectField(true), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		partyCountry = 9,
		/// <summary>Party line 1 and line 2 concatenated</summary>
		[TzItem(TzReminderFrnFilter.partyLine1), TzSelectField(true), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		partyLine1 = 10,
		/// <summary>Party line 1 and line 2 concatenated</summary>
		[TzItem(TzReminderFrnFilter.partyLine2), TzSelectField(true), TzOrderField(), TzCriteriaField(TzFilterDependentType.Client)]
		partyLine2 = 11,
		/// <summary>Show is that  max reminder level</summary>
		[TzItem(TzReminderFrnFilter.isMaxReminder), TzCriteriaField(TzFilterDependentType.Client)]
		isMaxReminder = 12,
		// Namen, unter denen die Mahnungsseite des Clients (015) die Kriterien setzt: gedruckt, höchste Mahnstufe
		ReminderReported = isPrinted,
		ReminderLevelMax = isMaxReminder,
		// Mahnungsseite (015 TzReminderNavPane): Datumsbereich (Joker <.<.< bis >.>.>) der gedruckten Mahnungen
		ReferenceNumber = reminderDate,
	}
	#endregion
	#region Row(s) TzReminderDetailFilter
	/// <summary>
    /// Implements filter for table ReminderDetail
    /// </summary>
	[TzSetupTable(TzTable.ReminderDetail)]
	public enum TzReminderDetailFilter
	{
		/// <summary>ReminderDetail unique identifier</summary>
		[TzDescription("ReminderDetail unique identifier", TzRequieredState.requiered)]
		[TzField("reminderDetailID", TzFieldType.Guid)]
		reminderDetailID = 0,
		/// <summary>Link to reminder</summary>
		[TzDescription("Link to reminder", TzRequieredState.requiered)]
		[TzField("reminderFID", TzFieldType.Guid), TzJoin(TzReminderFilter.reminderID, TzRemoveConstraint.Auto), TzExportField(TzExportFieldKind.AlwaysExportable), TzCoincedenceField()]
		reminderFID = 1,
		/// <summary>Link to invoice</summary>
		[TzDescription("Link to invoice", TzRequieredState.requiered)]
		[TzField("invoiceFID", TzFieldType.Guid), TzJoin(TzInvoiceFilter.invoiceID), TzCoincedenceField()]
		invoiceFID = 2,
		/// <summary>Level of invoice within reminder</summary>
		[TzDescription("Level of invoice within reminder", TzRequieredState.requiered)]
		[TzField("reminderLevel", TzFieldType.Integer0)]
		reminderLevel = 3,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		InvoiceFID = invoiceFID,
		InvoiceGuid = invoiceFID,
		Transaction = invoiceFID,
		tzreInvoiceGuid = invoiceFID,
		ID = reminderDetailID,
		ReminderFID = reminderFID,
		ReminderID = reminderFID,
		Level = reminderLevel,
		ReminderLevel = reminderLevel,
	}
	#endregion
	#region Row(s) TzReminderDetailFrnFilter
	/// <summary>
    /// Implements filter for table ReminderDetail with foreign keys
    /// </summary>
	[TzSetupTable(TzTable.ReminderDetail, true)]
	public enum TzReminderDetailFrnFilter
	{
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("clientFID", TzReminderDetailFilter.invoiceFID, TzInvoiceFilter.clientFID)]
		clientFID = 0,
		/// <summary>Reference field instead of reminderFID</summary>
		[TzReference("reminderDate", TzReminderDetailFilter.reminderFID, TzReminderFilter.reminderDate)]
		reminderDate = 1,
		/// <summary>Reference field instead of reminderFID</summary>
		[TzReference("reminderValueDate", TzReminderDetailFilter.reminderFID, TzReminderFilter.valueDate)]
		reminderValueDate = 2,
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("invoiceFiscalYear", TzReminderDetailFilter.invoiceFID, TzInvoiceFrnFilter.fiscalYearFID)]
		invoiceFiscalYear = 3,
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("invoiceDate", TzReminderDetailFilter.invoiceFID, TzInvoiceFilter.invoiceDate)]
		invoiceDate = 4,
		/// <summary>Reference field instead of reminderFID</summary>
		[TzReference("isPrinted", TzReminderDetailFilter.reminderFID, TzReminderFilter.isPrinted)]
		isPrinted = 5,
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("invoiceNum", TzReminderDetailFilter.invoiceFID, TzInvoiceFilter.invoiceNum)]
		invoiceNum = 6,
		/// <summary>Reference field instead of invoiceFID</summary>
		[TzReference("freeInvoiceNum", TzReminderDetailFilter.invoiceFID, TzInvoiceFilter.freeInvoiceNum)]
		freeInvoiceNum = 7,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		FiscalYear = invoiceFiscalYear,
		Date = reminderDate,
		ReminderDate = reminderDate,
	}
	#endregion
	#region Row(s) TzReminderFeeDataView
	/// <summary>
    /// Implements filter for table RemindersDetails
    /// </summary>
	public enum TzReminderFeeDataView
	{
		/// <summary>ReminderFee unique identifier</summary>
		[TzItem(TzReminderFeeFilter.reminderFeeID), TzSelectField(true)]
		reminderFeeID = 0,
		/// <summary>Link to Client</summary>
		[TzItem(TzReminderFeeFilter.clientFID)]
		clientFID = 1,
		/// <summary>Reminder level</summary>
		[TzItem(TzReminderFeeFilter.dayorder), TzSelectField(true, 0), TzCriteriaField(TzFilterDependentType.Client), TzOrderField()]
		dayorder = 2,
		/// <summary>Count of days before following reminder will run</summary>
		[TzItem(TzReminderFeeFilter.days), TzSelectField(true, 1), TzCriteriaField(TzFilterDependentType.Client), TzOrderField()]
		days = 3,
		/// <summary>Fee of reminder </summary>
		[TzItem(TzReminderFeeFilter.fee), TzSelectField(true, 2), TzCriteriaField(TzFilterDependentType.Client), TzOrderField()]
		fee = 4,
		// Namen, unter denen die Datenansicht des Clients (015 TzReminderFeeDVManager) die Spalten anspricht
		Order = dayorder,
		Days = days,
		Fee = fee,
	}
	#endregion
	#region Row(s) TzReminderFeeFilter
	/// <summary>
    /// Implements filter for table ReminderFee
    /// </summary>
	[TzSetupTable(TzTable.ReminderFee)]
	public enum TzReminderFeeFilter
	{
		/// <summary>ReminderFee unique identifier</summary>
		[TzDescription("ReminderFee unique identifier", TzRequieredState.requiered)]
		[TzField("reminderFeeID", TzFieldType.Integer1m)]
		reminderFeeID = 0,
		/// <summary>Link to Client</summary>
		[TzDescription("Link to Client", TzRequieredState.optional)]
		[TzField("clientFID", TzFieldType.Integer1m), TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto), TzCoincedenceField()]
		clientFID = 1,
		/// <summary>Reminder level</summary>
		[TzDescription("Reminder level", TzRequieredState.requiered)]
		[TzField("dayorder", TzFieldType.Integer0), TzCoincedenceField()]
		dayorder = 2,
		/// <summary>Count of days before following reminder will run</summary>
		[TzDescription("Count of days before following reminder will run", TzRequieredState.requiered)]
		[TzField("days", TzFieldType.Integer0)]
		days = 3,
		/// <summary>Fee of reminder </summary>
		[TzDescription("Fee of reminder ", TzRequieredState.optional)]
		[TzField("fee", TzFieldType.Decimal0)]
		fee = 4,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		ClientID = clientFID,
		DayOrder = dayorder,
		Days = days,
		Fee = fee,
		ID = reminderFeeID,
		ReminderFeeID = reminderFeeID,
	}
	#endregion
	#region Row(s) TzReminderFilter
	/// <summary>
    /// Implements filter for table Reminder
    /// </summary>
	[TzSetupTable(TzTable.Reminder)]
	public enum TzReminderFilter
	{
		/// <summary>Reminder unique identifier</summary>
		[TzDescription("Reminder unique identifier", TzRequieredState.requiered)]
		[TzField("reminderID", TzFieldType.Guid)]
		reminderID = 0,
		/// <summary>Link to party</summary>
		[TzDescription("Link to party", TzRequieredState.requiered)]
		[TzField("partyFID", TzFieldType.Integer1m), TzJoin(TzPartyFilter.partyID, TzDebtorFilter.partyFID), TzCoincedenceField()]
		partyFID = 1,
		/// <summary>Reminder level</summary>
		[TzDescription("Reminder level", TzRequieredState.requiered)]
		[TzField("reminderLevel", TzFieldType.Integer0), TzLocalizationAttribute(510136, "level")]
		reminderLevel = 2,
		/// <summary>Shows was reminder printed (true = 1)</summary>
		[TzDescription("Shows was reminder printed (true = 1)", TzRequieredState.optional)]
		[TzField("isPrinted", TzFieldType.False)]
		isPrinted = 3,
		/// <summary>Date of reminder</summary>
		[TzDescription("Date of reminder", TzRequieredState.requiered)]
		[TzField("reminderDate", TzFieldType.Date), TzCoincedenceField()]
		reminderDate = 4,
		/// <summary>Date due when reminder was proposed</summary>
		[TzDescription("Date due when reminder was proposed", TzRequieredState.requiered)]
		[TzField("valueDate", TzFieldType.Date)]
		valueDate = 5,
		/// <summary>Link to currency</summary>
		[TzDescription("Link to currency", TzRequieredState.requiered)]
		[TzField("currencyFID", TzFieldType.Integer1m), TzJoin(TzCurrencyFilter.currencyID), TzCoincedenceField()]
		currencyFID = 6,
		/// <summary>Payment considered until</summary>
		[TzDescription("Payment considered until", TzRequieredState.requiered)]
		[TzField("consideredDate", TzFieldType.Date)]
		consideredDate = 7,
		/// <summary>Date of last reminder modifying</summary>
		[TzDescription("Date of last reminder modifying", TzRequieredState.optional)]
		[TzField("modifyDate", TzFieldType.DateTime), TzDateFieldIncrease(false)]
		modifyDate = 8,
		/// <summary>Link to user which edit reminder last time</summary>
		[TzDescription("Link to user which edit reminder last time", TzRequieredState.optional)]
		[TzField("userFID", TzFieldType.Integer1m), TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		userFID = 9,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ConsideredDate = consideredDate,
		CurrencyFID = currencyFID,
		IsPrinted = isPrinted,
		RecordingDate = modifyDate,
		PartyFID = partyFID,
		ReminderDate = reminderDate,
		GID = reminderID,
		ID = reminderID,
		ReminderID = reminderID,
		DayOrder = reminderLevel,
		ReminderLevel = reminderLevel,
		UserFID = userFID,
		ValueDate = valueDate,
		createTime = modifyDate,
	}
	#endregion
	#region Row(s) TzReminderFrnFilter
	/// <summary>
    /// Implements filter for table Reminder with foreign keys
    /// </summary>
	[TzSetupTable(TzTable.Reminder, true)]
	public enum TzReminderFrnFilter
	{
		/// <summary>Number of linked party</summary>
		[TzReference("partyNum", TzReminderFilter.partyFID, TzPartyFilter.partyNum)]
		[TzDescription("Number of linked party", TzRequieredState.optional), TzValidationField(), TzLocalizationAttribute(26800, "Party#")]
		partyNum = 0,
		/// <summary>Short name of linked party</summary>
		[TzReference("partyShortName", TzReminderFilter.partyFID, TzPartyFilter.shortName)]
		partyShortName = 1,
		/// <summary>Name of linked party</summary>
		[TzReference("partyName", TzReminderFilter.partyFID, TzPartyFilter.name)]
		partyName = 2,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyAddress1", TzReminderFilter.partyFID, TzPartyFilter.address1)]
		partyAddress1 = 3,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyAddress2", TzReminderFilter.partyFID, TzPartyFilter.address2)]
		partyAddress2 = 4,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyZIP", TzReminderFilter.partyFID, TzPartyFilter.zip)]
		partyZIP = 5,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyCity", TzReminderFilter.partyFID, TzPartyFilter.city)]
		partyCity = 6,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyFax", TzReminderFilter.partyFID, TzPartyFilter.telefax)]
		partyFax = 7,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyEmail", TzReminderFilter.partyFID, TzPartyFilter.email)]
		partyEmail = 8,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("languageFID", TzReminderFilter.partyFID, TzPartyFilter.languageFID)]
		languageFID = 9,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("clientFID", TzReminderFilter.partyFID, TzPartyFilter.clientFID)]
		clientFID = 10,
		/// <summary>Salutation</summary>
		[TzField("salutation", TzFieldType.String, TzCriteriaFilter.reminderSalutation)]
		salutation = 11,
		/// <summary>Code of linked currency</summary>
		[TzReference("currencyCode", TzReminderFilter.currencyFID, TzCurrencyFilter.isoCode)]
		[TzDescription("Code of linked currency", TzRequieredState.optional), TzValidationField()]
		currencyCode = 12,
		/// <summary>Reference field instead of currencyFID</summary>
		[TzReference("currencyRate", TzReminderFilter.currencyFID, TzCurrencyFilter.rate)]
		currencyRate = 13,
		/// <summary>Reference field instead of currencyFID</summary>
		[TzReference("currencyUnit", TzReminderFilter.currencyFID, TzCurrencyFilter.unit)]
		currencyUnit = 14,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyLanguageCode", TzReminderFilter.partyFID, TzPartyFrnFilter.language)]
		partyLanguageCode = 15,
		/// <summary>Name of linked user</summary>
		[TzReference("userName", TzReminderFilter.userFID, TzUserAccountFilter.name)]
		[TzDescription("Name of linked user", TzRequieredState.optional), TzValidationField()]
		userName = 16,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("freePartyNum", TzReminderFilter.partyFID, TzPartyFilter.freePartyNum), TzLocalizationAttribute(26840, "Free party#")]
		freePartyNum = 17,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyCountry", TzReminderFilter.partyFID, TzPartyFrnFilter.country)]
		partyCountry = 18,
		/// <summary>Party line 1 and line 2 concatenated (line2 only if not private)</summary>
		[TzReference("partyLine1", TzReminderFilter.partyFID, TzPartyFilter.line1)]
		partyLine1 = 19,
		/// <summary>Party line 1 and line 2 concatenated (line2 only if not private)</summary>
		[TzReference("partyLine2", TzReminderFilter.partyFID, TzPartyFilter.line2)]
		partyLine2 = 20,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("debtorFreeCode", TzReminderFilter.partyFID, TzDebtorFilter.freeCode)]
		debtorFreeCode = 21,
		/// <summary>Show is that  max reminder level</summary>
		[TzField("isMaxReminder", TzFieldType.False, TzCriteriaFilter.reminder_isMaxReminder)]
		isMaxReminder = 22,
		/// <summary>Is party is private</summary>
		[TzReference("isPrivate", TzReminderFilter.partyFID, TzPartyFilter.isPrivate)]
		isPrivate = 23,
		/// <summary>Person title</summary>
		[TzReference("personTitle", TzReminderFilter.partyFID, TzPartyFrnFilter.personTitle)]
		personTitle = 24,
		/// <summary>Firstname (missing if isPrivate is no)</summary>
		[TzReference("personFirstName", TzReminderFilter.partyFID, TzPartyFrnFilter.personFirstName)]
		personFirstName = 25,
		[TzReference("personMiddleName", TzReminderFilter.partyFID, TzPartyFrnFilter.personMiddleName)]
		personMiddleName = 26,
		/// <summary>Last name (missing of isPrivate is no)</summary>
		[TzReference("personLastName", TzReminderFilter.partyFID, TzPartyFrnFilter.personLastName)]
		personLastName = 27,
		/// <summary>Person title suffix</summary>
		[TzReference("personTitleSuffix", TzReminderFilter.partyFID, TzPartyFrnFilter.personTitleSuffix)]
		personTitleSuffix = 28,
		/// <summary>Reference field instead of partyFID</summary>
		[TzReference("partyRemarks", TzReminderFilter.partyFID, TzPartyFilter.remarks)]
		partyRemarks = 29,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		ClientID = clientFID,
		PartyName = partyName,
		PartyCode = partyNum,
		// Mahnungsmaske (015 TzFormReminder): wer die Mahnung angelegt bzw. zuletzt geändert hat
		createEDI = userName,
	}
	#endregion
}
