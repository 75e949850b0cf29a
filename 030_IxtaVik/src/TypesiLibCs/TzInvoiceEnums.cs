/*
 * Declares the invoice column catalogue and several small invoice enums whose meaning is carried
 * in attributes rather than in code. TzInvoiceFrnFilter first lists linked columns. Each is tagged
 * with a TzInvoiceFilter member used as the link and the member of another filter enum it leads
 * to. Then come columns bound to criteria filters, then plain fields with no criteria. Last come
 * alias members that only reuse existing values, and one further attributed member.
 * TzInvoiceJokers ties numbered placeholders to fields of both invoice enums. The remaining enums
 * give status bits, selection modes, report sort orders and processing states, and three of them
 * also carry alternative names.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Member order fixes the numeric values. Without initializers, clientGUID is 0 and each member
	/// counts up by one through askParty. Inserting a member in that run therefore shifts every
	/// later value, including those of aliases bound to later members. Within the run, TzReference
	/// members come first, then TzField members whose third argument is a criteria filter, then
	/// TzField members given false instead.
	/// </summary>
	[TzSetupTable(TzTable.Invoice, true)]
	public enum TzInvoiceFrnFilter
	{
		/// <summary>
		/// A TzReference gives the column name, then the TzInvoiceFilter member used as the link
		/// (here clientFID), then the member of the target enum it reaches. clientName uses the
		/// same link.
		/// </summary>
		[TzReference("clientGUID", TzInvoiceFilter.clientFID, TzClientFilter.GUID)]
		clientGUID,
		[TzReference("clientName", TzInvoiceFilter.clientFID, TzClientFilter.name)]
		clientName,
		/// <summary>
		/// Transaction values link through invoiceID rather than through an FID member, and
		/// docDate, docNum and isConfirmed below do the same. fiscalYearName alone targets
		/// TzTransactionFrnFilter.
		/// </summary>
		[TzReference("fiscalYearName", TzInvoiceFilter.invoiceID, TzTransactionFrnFilter.fiscalYearName)]
		fiscalYearName,
		/// <summary>
		/// The optional second string is an expression around the linked value, with &lt;?&gt;
		/// marking where it goes. IsNull(&lt;?&gt;, -1) gives -1 when the link yields null, for
		/// example for an invoice without a linked transaction.
		/// </summary>
		[TzReference("fiscalYearFID", "IsNull(<?>, -1)", TzInvoiceFilter.invoiceID, TzTransactionFilter.fiscalYearFID)]
		fiscalYearFID,
		[TzReference("docDate", TzInvoiceFilter.invoiceID, TzTransactionFilter.docDate)]
		[TzLocalizationAttribute(34602, "Doc. date")]
		docDate,
		[TzReference("docNum", TzInvoiceFilter.invoiceID, TzTransactionFilter.docNum)]
		[TzDescription("Number of transaction to which invoice linked")]
		[TzValidationField]
		docNum,
		/// <summary>
		/// Here the same wrapping turns a null into 1, so an invoice whose linked transaction is
		/// missing reads as confirmed.
		/// </summary>
		[TzReference("isConfirmed", "IsNull(<?>, 1)", TzInvoiceFilter.invoiceID, TzTransactionFilter.isConfirmed)]
		isConfirmed,
		/// <summary>
		/// From partyNum through creditorNoPaymentRun every member links through partyFID, with
		/// targets drawn from both TzPartyFilter and TzPartyFrnFilter. A change to either party
		/// enum can therefore affect these columns.
		/// </summary>
		[TzReference("partyNum", TzInvoiceFilter.partyFID, TzPartyFilter.partyNum)]
		[TzLocalizationAttribute(46502, "Party#")]
		[TzDescription("Number of party to which invoice is linked")]
		[TzValidationField]
		partyNum,
		[TzReference("freePartyNum", TzInvoiceFilter.partyFID, TzPartyFilter.freePartyNum)]
		[TzDescription("Free Number of party to which invoice is linked")]
		[TzValidationField]
		freePartyNum,
		[TzReference("creditorBillerID", TzInvoiceFilter.partyFID, TzPartyFrnFilter.creditorBillerID)]
		[TzDescription("Creditor billerID party to which invoice is linked")]
		[TzValidationField]
		creditorBillerID,
		[TzReference("partyName", TzInvoiceFilter.partyFID, TzPartyFilter.name)]
		partyName,
		[TzReference("partyNormalName", TzInvoiceFilter.partyFID, TzPartyFilter.normalName)]
		partyNormalName,
		[TzReference("partyShortName", TzInvoiceFilter.partyFID, TzPartyFilter.shortName)]
		partyShortName,
		[TzReference("partyCity", TzInvoiceFilter.partyFID, TzPartyFilter.city)]
		partyCity,
		[TzReference("personTitle", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personTitle)]
		personTitle,
		[TzReference("personFirstName", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personFirstName)]
		personFirstName,
		[TzReference("personMiddleName", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personMiddleName)]
		personMiddleName,
		[TzReference("personLastName", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personLastName)]
		personLastName,
		[TzReference("personTitleSuffix", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personTitleSuffix)]
		personTitleSuffix,
		[TzReference("personJobTitle", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personJobTitle)]
		personJobTitle,
		[TzReference("personTelephone", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personTelephone)]
		personTelephone,
		[TzReference("personMobile", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personMobile)]
		personMobile,
		[TzReference("personEmail", TzInvoiceFilter.partyFID, TzPartyFrnFilter.personEmail)]
		personEmail,
		[TzReference("ourCustomerNum", TzInvoiceFilter.partyFID, TzPartyFrnFilter.ourCustomerNum)]
		ourCustomerNum,
		[TzReference("debtorCreditLine", TzInvoiceFilter.partyFID, TzPartyFrnFilter.debtorCreditLine)]
		debtorCreditLine,
		[TzReference("creditorCreditLine", TzInvoiceFilter.partyFID, TzPartyFrnFilter.creditorCreditLine)]
		creditorCreditLine,
		[TzReference("debtorFreeCode", TzInvoiceFilter.partyFID, TzPartyFrnFilter.debtorFreeCode)]
		debtorFreeCode,
		[TzReference("creditorFreeCode", TzInvoiceFilter.partyFID, TzPartyFrnFilter.creditorFreeCode)]
		creditorFreeCode,
		[TzReference("debtorNoReminders", TzInvoiceFilter.partyFID, TzPartyFrnFilter.debtorNoReminders)]
		debtorNoReminders,
		[TzReference("creditorNoPaymentRun", TzInvoiceFilter.partyFID, TzPartyFrnFilter.creditorNoPaymentRun)]
		creditorNoPaymentRun,
		/// <summary>
		/// Members from payMethodName to accountName link through payMethodFID, with
		/// paymentAccountCode as the one exception. Attribute order on a member has no effect, so
		/// the description coming first here changes nothing.
		/// </summary>
		[TzDescription("Name of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodName", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.name)]
		payMethodName,
		[TzDescription("AccountCode of linked paymethod")]
		[TzReference("payMethodAccountCode", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.accountCode)]
		payMethodAccountCode,
		[TzDescription("AccountNum of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodAccountNum", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.accountNum)]
		payMethodAccountNum,
		[TzDescription("Bank code of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodBankCode", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.bankCode)]
		payMethodBankCode,
		[TzDescription("Bank SWIFT of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodBankSwift", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.bankSwift)]
		payMethodBankSwift,
		[TzDescription("FreePartyNum of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodFreePartyNum", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.freePartyNum)]
		payMethodFreePartyNum,
		/// <summary>
		/// payMethodCurrencyUnit and currencyUnit further down carry identical links, so both
		/// columns read the same pay-method value under different names.
		/// </summary>
		[TzDescription("Unit of currency of account of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodCurrencyUnit", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.currencyUnit)]
		payMethodCurrencyUnit,
		[TzDescription("Payslip code of linked paymethod")]
		[TzValidationField]
		[TzReference("payMethodPayslipCode", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.payslipCode)]
		payMethodPayslipCode,
		[TzReference("payMethodDateOfSigning", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.dateOfSigning)]
		payMethodDateOfSigning,
		[TzReference("payMethodMandanteID", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.mandanteID)]
		payMethodMandanteID,
		[TzReference("accountFID", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.accountFID)]
		accountFID,
		/// <summary>
		/// This has the same link as payMethodAccountCode above: the two columns hold one value
		/// under two names, and the alias block adds further names for it.
		/// </summary>
		[TzReference("accountCode", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.accountCode)]
		accountCode,
		/// <summary>
		/// Unlike accountCode, this goes through paymentAccountFID into TzAccountFrnFilter, so its
		/// value can differ from the pay method's account code.
		/// </summary>
		[TzReference("paymentAccountCode", TzInvoiceFilter.paymentAccountFID, TzAccountFrnFilter.code)]
		paymentAccountCode,
		[TzReference("isKCAccount", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.isKCAccount)]
		isKCAccount,
		[TzReference("currencyFID", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.currencyFID)]
		currencyFID,
		[TzReference("currencyCode", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.currencyCode)]
		currencyCode,
		[TzReference("bankName", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.bankName)]
		bankName,
		[TzReference("payTypeFID", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.payTypeFID)]
		payTypeFID,
		[TzReference("bankAccountFID", TzInvoiceFilter.payMethodFID, TzPayMethodFilter.bankAccountFID)]
		bankAccountFID,
		[TzReference("bankAccountName", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.bankAccountName)]
		bankAccountName,
		[TzReference("currencyUnit", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.currencyUnit)]
		currencyUnit,
		[TzReference("accountName", TzInvoiceFilter.payMethodFID, TzPayMethodFrnFilter.accountName)]
		accountName,
		/// <summary>
		/// vatCode, the pay-term members and userName each use their own link field on the invoice,
		/// separate from the party and pay-method groups.
		/// </summary>
		[TzReference("vatCode", TzInvoiceFilter.vatFID, TzVATFilter.code)]
		vatCode,
		[TzDescription("Code of linked payterm")]
		[TzValidationField]
		[TzReference("payTermCode", TzInvoiceFilter.payTermFID, TzPayTermFilter.code)]
		payTermCode,
		[TzReference("payTermDueDays", TzInvoiceFilter.payTermFID, TzPayTermFilter.dueDays)]
		payTermDueDays,
		[TzReference("payTermDescription", TzInvoiceFilter.payTermFID, TzPayTermFilter.description)]
		payTermDescription,
		[TzDescription("Name of linked user")]
		[TzValidationField]
		[TzReference("userName", TzInvoiceFilter.userFID, TzUserAccountFilter.name)]
		userName,
		/// <summary>
		/// Although it sits among the later references, this reads a client value through
		/// clientFID, like clientGUID at the top.
		/// </summary>
		[TzReference("autoDiscountCreditNote", TzInvoiceFilter.clientFID, TzClientFrnFilter.autoDiscountCreditNote)]
		autoDiscountCreditNote,
		[TzDescription("Name of authorizer")]
		[TzReference("authorizerName", "IsNull(<?>, '')", TzInvoiceFilter.authorizerFID, TzUserAccountFilter.name)]
		authorizerName,
		/// <summary>
		/// TzField members carry no link: after the name and TzFieldType, the third argument names
		/// the TzCriteriaFilter entry bound to the column. Most balances come as a plain and an FC
		/// pair, and the custom, not-confirmed, valuation, period and accrued variants are each
		/// bound to a distinct criteria entry.
		/// </summary>
		[TzField("balance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_ConfirmedBalance)]
		balance,
		[TzField("balanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_ConfirmedBalanceFC)]
		balanceFC,
		[TzField("customBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_CustomBalance)]
		customBalance,
		[TzField("customBalanceNoValuation", TzFieldType.Decimal0, TzCriteriaFilter.invoice_CustomBalance_no_valuation)]
		customBalanceNoValuation,
		[TzField("customBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_CustomBalanceFC)]
		customBalanceFC,
		[TzField("notConfirmedBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_NotConfirmedBalance)]
		notConfirmedBalance,
		[TzField("notConfirmedBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_NotConfirmedBalanceFC)]
		notConfirmedBalanceFC,
		[TzField("customNotConfirmedBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_CustomNotConfirmedBalance)]
		customNotConfirmedBalance,
		[TzField("customNotConfirmedBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_CustomNotConfirmedBalanceFC)]
		customNotConfirmedBalanceFC,
		[TzField("valuationBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_valuationBalance)]
		valuationBalance,
		[TzField("valuationBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_valuationBalanceFC)]
		valuationBalanceFC,
		[TzField("periodBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_PeriodBalance)]
		periodBalance,
		[TzField("periodBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_PeriodBalanceFC)]
		periodBalanceFC,
		[TzField("periodBalanceNoValuation", TzFieldType.Decimal0, TzCriteriaFilter.invoice_PeriodBalance_no_valuation)]
		periodBalanceNoValuation,
		[TzField("notPaidAmount", TzFieldType.Decimal0, TzCriteriaFilter.invoice_NotPaidAmount)]
		notPaidAmount,
		[TzField("accruedBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_AccruedBalance)]
		accruedBalance,
		[TzField("accruedBalanceFC", TzFieldType.Decimal0, TzCriteriaFilter.invoice_AccruedBalanceFC)]
		accruedBalanceFC,
		[TzField("prepayedBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_PrepayedBalance)]
		prepayedBalance,
		[TzField("invoice_PrepayedBalance", TzFieldType.Decimal0, TzCriteriaFilter.invoice_PrepayedBalanceFC)]
		prepayedBalanceFC,
		/// <summary>
		/// Counters, the reminder level and the day spans use TzFieldType.Integer0, while
		/// contraAccount, postingsVatFID and originalNum use Integer1m.
		/// </summary>
		[TzField("currentReminder", TzFieldType.Integer0, TzCriteriaFilter.invoice_ReminderLevel)]
		currentReminder,
		[TzField("inPaymentNum", TzFieldType.Integer0, TzCriteriaFilter.invoice_inPaymentNum)]
		inPaymentNum,
		[TzField("inPaymentRunNum", TzFieldType.Integer0, TzCriteriaFilter.invoice_inPaymentRunNum)]
		inPaymentRunNum,
		[TzField("discountPercent", TzFieldType.Decimal0, TzCriteriaFilter.invoice_DiscountPrecent)]
		discountPercent,
		[TzField("contraAccount", TzFieldType.Integer1m, TzCriteriaFilter.invoice_PaymentAccount)]
		contraAccount,
		[TzField("withinDays", TzFieldType.Integer0, TzCriteriaFilter.invoice_WithinDays)]
		withinDays,
		[TzField("maxWithinDays", TzFieldType.Integer0, TzCriteriaFilter.invoice_MaxWithinDays)]
		maxWithinDays,
		/// <summary>
		/// The column name here is isExist, not the member name, so a lookup of this column by
		/// string must use isExist.
		/// </summary>
		[TzField("isExist", TzFieldType.False, TzCriteriaFilter.invoice_IsUsedInPayments)]
		isPaymentExist,
		[TzField("isPaymentExistNoValuation", TzFieldType.False, TzCriteriaFilter.invoice_IsUsedInPayments_NoValuation)]
		isPaymentExistNoValuation,
		[TzField("isPaymentRunExist", TzFieldType.False, TzCriteriaFilter.invoice_IsUsedInPaymentRun)]
		isPaymentRunExist,
		[TzField("isOpen", TzFieldType.False, TzCriteriaFilter.invoice_isOpen)]
		isOpen,
		[TzField("totalDiscountAmount", TzFieldType.Decimal0, TzCriteriaFilter.invoice_DiscountAmount)]
		totalDiscountAmount,
		[TzField("totalWriteOffAmount", TzFieldType.Decimal0, TzCriteriaFilter.invoice_WriteOffAmount)]
		totalWriteOffAmount,
		/// <summary>
		/// Dates use two field types: lastReminderDate and inPaymentDate use DateMin, and every
		/// other date here uses Date.
		/// </summary>
		[TzField("lastReminderDate", TzFieldType.DateMin, TzCriteriaFilter.invoice_LastReminderDate)]
		lastReminderDate,
		[TzField("inPaymentDate", TzFieldType.DateMin, TzCriteriaFilter.invoice_inPaymentDate)]
		inPaymentDate,
		[TzField("inPaymentCustomDate", TzFieldType.Date, TzCriteriaFilter.invoice_inPaymentCustomDate)]
		inPaymentCustomDate,
		[TzField("inPaymentCustomDateNull", TzFieldType.Date, TzCriteriaFilter.invoice_inPaymentCustomDateNull)]
		inPaymentCustomDateNull,
		[TzField("inPaymentPeriodCustomDate", TzFieldType.Date, TzCriteriaFilter.invoice_inPaymentPeriodCustomDate)]
		inPaymentPeriodCustomDate,
		[TzField("maxPaymentDate", TzFieldType.Date, TzCriteriaFilter.invoice_MaxPaymentDate)]
		maxPaymentDate,
		[TzField("inPaymentID", TzFieldType.Guid, TzCriteriaFilter.invoice_inPaymentID)]
		inPaymentID,
		/// <summary>
		/// The column name maxLinkedPosting lacks the Date suffix that the member name has.
		/// </summary>
		[TzField("maxLinkedPosting", TzFieldType.Date, TzCriteriaFilter.invoice_MaxLinkedPosting)]
		maxLinkedPostingDate,
		[TzField("postingsVatFID", TzFieldType.Integer1m, TzCriteriaFilter.invoice_postingsVat_FID)]
		postingsVatFID,
		[TzField("postingsVatPercent", TzFieldType.Decimal0, TzCriteriaFilter.invoice_postingsVat_vatPercent)]
		postingsVatPercent,
		[TzField("postingsVatQuote", TzFieldType.Decimal0, TzCriteriaFilter.invoice_postingsVat_vatQuote)]
		postingsVatQuote,
		[TzField("postingsVatAmount", TzFieldType.Decimal0, TzCriteriaFilter.invoice_postingsVat_vatAmount)]
		postingsVatAmount,
		[TzField("postingsVatFcAmount", TzFieldType.Decimal0, TzCriteriaFilter.invoice_postingsVat_vatFcAmount)]
		postingsVatFcAmount,
		[TzField("hasAccrual", TzFieldType.False, TzCriteriaFilter.invoice_hasAccrual)]
		hasAccrual,
		[TzField("hasValuation", TzFieldType.False, TzCriteriaFilter.invoice_hasValuation)]
		hasValuation,
		[TzField("reminder", TzFieldType.False, TzCriteriaFilter.invoice_reminder)]
		reminder,
		/// <summary>
		/// From here to askParty the third argument is false instead of a criteria filter, so none
		/// of these fields is bound to a criteria entry.
		/// </summary>
		[TzField("originalNum", TzFieldType.Integer1m, false)]
		[TzLocalizationAttribute(536021, "Original Inv#")]
		originalNum,
		[TzField("isGenerated", TzFieldType.False, false)]
		isGenerated,
		[TzField("isRecurrentGenerated", TzFieldType.False, false)]
		isRecurrentGenerated,
		[TzField("selected", TzFieldType.False, false)]
		selected,
		[TzField("toPay", TzFieldType.Decimal0, false)]
		toPay,
		[TzField("newTotalAmount", TzFieldType.Decimal0, false)]
		newTotalAmount,
		[TzField("newExchangeRate", TzFieldType.Decimal0, false)]
		newExchangeRate,
		[TzField("newTotalAmountFC", TzFieldType.Decimal0, false)]
		newTotalAmountFC,
		/// <summary>
		/// This is the only member of this enum typed TzFieldType.True; the other flags in this
		/// part use False.
		/// </summary>
		[TzField("withWarnings", TzFieldType.True, false)]
		withWarnings,
		[TzField("checkDuplication", TzFieldType.False, false)]
		checkDuplication,
		/// <summary>
		/// This is the only field in this enum given two extra numbers before false.
		/// </summary>
		[TzField("originalPayslipCode", TzFieldType.String, 0, 64, false)]
		originalPayslipCode,
		[TzField("askAccounts", TzFieldType.False, false)]
		askAccounts,
		[TzField("state", TzFieldType.String, false)]
		state,
		[TzField("isEInvoice", TzFieldType.False, false)]
		isEInvoice,
		[TzField("isCreatedFromDMS", TzFieldType.False, false)]
		isCreatedFromDMS,
		[TzField("additionalText", TzFieldType.String, false)]
		additionalText,
		[TzField("clearInvoiceID", TzFieldType.Guid, false)]
		clearInvoiceID,
		[TzField("qrBill", TzFieldType.String, false)]
		qrBill,
		[TzField("costCenterCode", TzFieldType.String, false)]
		costCenterCode,
		[TzField("document", TzFieldType.String, false)]
		document,
		[TzField("contraPostingAccount", TzFieldType.String, false)]
		contraPostingAccount,
		[TzField("askParty", TzFieldType.False, false)]
		askParty,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		AccountCode = accountCode,
		/// <summary>
		/// An alias declares no new value: it equals the member on its right, so parsing the alias
		/// name returns that member's value. ToString on a shared value may print any of the names
		/// that share it. Aliases carry no attributes, so reading attributes through an alias's own
		/// field finds none. AccountCode just above differs from accountCode only in case, which C#
		/// permits.
		/// </summary>
		account = accountFID,
		fldACCOUNTFID = accountFID,
		BankAccount = bankAccountFID,
		BankAccountFID = bankAccountFID,
		BankAccountID = bankAccountFID,
		ClientName = clientName,
		CurCode = currencyCode,
		Currency = currencyFID,
		CurrencyFID = currencyFID,
		CurrencyID = currencyFID,
		currencyID = currencyFID,
		CurrencyUnit = currencyUnit,
		FiscalYear = fiscalYearFID,
		fiscalYear = fiscalYearFID,
		fiscalYearID = fiscalYearFID,
		IsConfirmed = isConfirmed,
		PartyName = partyName,
		PartyNum = partyNum,
		PartyNumber = partyNum,
		partyNumber = partyNum,
		ToPay = toPay,
		AccountNumber = accountCode,
		accountNumber = accountCode,
		authorizerLoginName = authorizerName,
		byAuthorizer = authorizerName,
		/// <summary>
		/// This and the other balance aliases below give balance, the invoice_ConfirmedBalance
		/// column, not one of the custom or not-confirmed balances.
		/// </summary>
		fldREMAININGAMOUNT = balance,
		invfrnOpenAmount = balance,
		InvoiceBalance = balance,
		resvBalance = balance,
		fldREMAININGAMOUNTFC = balanceFC,
		resvBalanceFC = balanceFC,
		CurrAbbr = currencyCode,
		CurrencyISOCode = currencyCode,
		currencyMarketAbbreviation = currencyCode,
		invfrnCurrencyCode = currencyCode,
		docCurrencyID = currencyFID,
		invfrnCurrencyFID = currencyFID,
		InvoiceCurrencyFID = currencyFID,
		ReminderLevel = currentReminder,
		resvCustomBalance = customBalance,
		resvCustomBalanceFC = customBalanceFC,
		discountPercentage = discountPercent,
		docDat = docDate,
		dmsFileInfo = document,
		PartyFreeNum = freePartyNum,
		PartyFreeNumber = freePartyNum,
		isCreateFromDMS = isCreatedFromDMS,
		DebitRmndDate = lastReminderDate,
		city = partyCity,
		Name = partyName,
		partyLegalName = partyName,
		partyLocalName = partyName,
		NormalizedPartyName = partyNormalName,
		Num = partyNum,
		PartyAbbr = partyShortName,
		partyLocalAbbreviatedName = partyShortName,
		personShortName = partyShortName,
		ShortName = partyShortName,
		/// <summary>
		/// IBAN, QRIBAN and qrIBAN all map to payMethodAccountNum; the last two differ only in
		/// case.
		/// </summary>
		IBAN = payMethodAccountNum,
		QRIBAN = payMethodAccountNum,
		qrIBAN = payMethodAccountNum,
		PaymethodDescr = payMethodName,
		PaytermNumber = payTermCode,
		paymentType = payTypeFID,
		ToPayAmount = toPay,
		SachkontoStammCode = accountCode,
		authorizerSRC = authorizerName,
		FreigeberName = authorizerName,
		Balance = balance,
		SaldoFW = balance,
		TZ_INVOICE_FRN_BALANCE = balance,
		BalanceFC = balanceFC,
		SaldoBW = balanceFC,
		ContraAccountNum = contraPostingAccount,
		CCNum = costCenterCode,
		CurrencyCode = currencyCode,
		WaehrungStammCode = currencyCode,
		Waehrung_FID = currencyFID,
		CurrentReminderLevel = currentReminder,
		iCurrentReminder = currentReminder,
		LetzteMahnungNr = currentReminder,
		Belegnummer = docNum,
		FreePartyNum = freePartyNum,
		KundeLFrn_LieferantNrFrei = freePartyNum,
		HatBewertung = hasValuation,
		InPaymentRunNum = inPaymentRunNum,
		IstBestaetigt = isConfirmed,
		CurrentReminderDate = lastReminderDate,
		LetztesMahnungsDatum = lastReminderDate,
		LetzteZahlungsDatum = maxPaymentDate,
		SaldoUnbestaetigtFW = notConfirmedBalance,
		SaldoUnbestaetigtBW = notConfirmedBalanceFC,
		KundeLFrn_LieferantName = partyName,
		sPartyName = partyName,
		KundeLFrn_LieferantNr = partyNum,
		KundeLFrn_LieferantKurzname = partyShortName,
		PartyShortName = partyShortName,
		sPartyShortName = partyShortName,
		payMethodAccountNumSRC = payMethodAccountNum,
		payPackageCode = payTermCode,
		PayTermCode = payTermCode,
		ZahlungsBedStammCode = payTermCode,
		payTypeFIDSRC = payTypeFID,
		qrBillString = qrBill,
		UserName = userName,
		/// <summary>
		/// balanceRate gives balanceFC's value.
		/// </summary>
		balanceRate = balanceFC,
		MandCCCode = costCenterCode,
		MandVatCode = vatCode,
		VATCodeNum = vatCode,
		invfrnBankAccountFID = bankAccountFID,
		personName = partyName,
		/// <summary>
		/// Every alias is set explicitly, and that matters. A member added without an initializer
		/// after an alias takes that alias's value plus one. One placed right after personNO would
		/// equal partyNum + 1, which is freePartyNum's value.
		/// </summary>
		personNO = partyNum,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		Invoice_Cust_ID = partyNum,
		Invoice_Cust_PayMethod = payMethodName,
		/// <summary>
		/// Kontonr resolves to partyNum, while Konto_Sachsbearbeiter and AccountIdION resolve to
		/// accountCode.
		/// </summary>
		Kontonr = partyNum,
		Konto_Sachsbearbeiter = accountCode,
		AccountIdION = accountCode,
		#endregion
		// Währung der Rechnung (015 TzFormReconcilationPaymentRun)
		defaultExchScale = currencyFID,
		// Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
		SelektionNr = inPaymentRunNum,
		HatRxP = hasAccrual,
		/// <summary>
		/// Both names ending in _rn map to code columns, vatCode and payTermCode.
		/// </summary>
		invoice_vatList_rn = vatCode,
		invoice_paymentconditions_rn = payTermCode,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Rechnung liest (Mahnstufe, E-Rechnungssteller, Partei erfragen, Zusatztext)
		invoiceCMLevelSRC = currentReminder,
		/// <summary>
		/// barcode gives creditorBillerID, the value reached through partyFID.
		/// </summary>
		barcode = creditorBillerID,
		payslipCodeSRC = payMethodPayslipCode,
		isEInvoicingCreditor = isEInvoice,
		needOpenSpecialWindow = askParty,
		invoiceText1String = additionalText,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Zahlung der Rechnung, offener Betrag, erzeugte Rechnung, Parteiname, Zahlungen vorhanden)
		isInPayment = inPaymentID,
		invPayOffAmount = balance,
		isAutomaticInvoice = isGenerated,
		invPartyName = partyName,
		isLinkedTransactionGenerated = isRecurrentGenerated,
		/// <summary>
		/// These are two more names for isPaymentExist, whose column is named isExist.
		/// </summary>
		invDSPaid = isPaymentExist,
		HasPayments = isPaymentExist,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet: Rechnung vom Server aus einer Vorlage erzeugt (Einzahlungsschein, QR-Rechnung, E-Rechnung, DMS), Rechnung hat Abgrenzungen
		hasOrderBarCode = isGenerated,
		/// <summary>
		/// hasOrderBarCode and HasSetInvoiceText both give isGenerated, and hasOrderOldOrder gives
		/// hasAccrual, so none of these names has a value of its own.
		/// </summary>
		HasSetInvoiceText = isGenerated,
		/// <summary>
		/// The npwp member that follows is a real attributed field, not an alias. Its explicit
		/// value askParty + 1 places it right after the last attributed member. A new member
		/// appended after askParty without an initializer would therefore get the same value.
		/// </summary>
		hasOrderOldOrder = hasAccrual,
		// Steuernummer (NPWP) der Partei, nach der eine neue Rechnung aus dem Abgleich (015 TzFormReconciliationInvoiceSelect) die Partei sucht; keine Spalte
		[TzField("npwp", TzFieldType.String, false)]
		FRN_NPWP = askParty + 1,
	}

	/// <summary>
	/// Each numbered placeholder is bound by TzFieldJoker to a token, a display text and the field
	/// that fills it, with targets taken from both TzInvoiceFrnFilter and TzInvoiceFilter.
	/// </summary>
	public enum TzInvoiceJokers
	{
		/// <summary>
		/// Values start at 1 and run to 9 in step with the tokens, so partyNum is 1 for $1 and
		/// docNum is 9 for $9. The enum's default of 0 matches no member.
		/// </summary>
		[TzFieldJoker(530000, "$1", "Debtor-/Creditor#", TzInvoiceFrnFilter.partyNum)]
		partyNum = 1,
		[TzFieldJoker(530001, "$2", "Party Short Name", TzInvoiceFrnFilter.partyShortName)]
		partyShortName,
		[TzFieldJoker(530002, "$3", "Party Name", TzInvoiceFrnFilter.partyName)]
		partyName,
		[TzFieldJoker(530003, "$4", "Invoice#", TzInvoiceFilter.invoiceNum)]
		invoiceNum,
		[TzFieldJoker(530004, "$5", "Free#", TzInvoiceFilter.freeInvoiceNum)]
		invoiceFreeNum,
		[TzFieldJoker(530005, "$6", "Currency code", TzInvoiceFrnFilter.currencyCode)]
		currencyCode,
		[TzFieldJoker(530007, "$7", "Invoice Amount", TzInvoiceFilter.totalAmount)]
		invoiceAmount,
		/// <summary>
		/// personRole reads TzInvoiceFilter.personRoleFID directly rather than a linked name.
		/// </summary>
		[TzFieldJoker(258000, "$8", "Person Role", TzInvoiceFilter.personRoleFID)]
		personRole,
		[TzFieldJoker(530008, "$9", "Doc-No", TzInvoiceFrnFilter.docNum)]
		docNum,
	}

	/// <summary>
	/// Each invalid case owns one bit (1, 2, 4, 8, 16), so cases combine: an invalid party number
	/// plus an invalid invoice number gives 0x01 | 0x02 = 0x03. Without a Flags attribute, ToString
	/// prints such a combined value as a number.
	/// </summary>
	public enum TzInvoiceStatus : byte
	{
		OK = 0x00,
		/// <summary>
		/// INVALID sets all eight bits, so a test such as (status &amp; INVALID_PARTY_NUM) != 0 is
		/// also true for INVALID. The unnamed bits 0x20, 0x40 and 0x80 appear only through INVALID.
		/// </summary>
		INVALID = 0xFF,
		INVALID_PARTY_NUM = 0x01,
		INVALID_INVOICE_NUM = 0x02,
		INVALID_FREE_PARTY_NUM = 0x04,
		INVALID_FREE_INVOICE_NUM = 0x08,
		INVALID_REFERENCE_NUM = 0x10,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		eOK = OK,
		/// <summary>
		/// Each e-name equals a value above, so a switch can use either name for a value but not
		/// both, since duplicate case labels do not compile.
		/// </summary>
		ePartyNumNotFound = INVALID_PARTY_NUM,
		eInvNumNotFound = INVALID_INVOICE_NUM,
		ePartyFreeNumNotFound = INVALID_FREE_PARTY_NUM,
		eInvFreeNumNotFound = INVALID_FREE_INVOICE_NUM,
		eRefNumNotFound = INVALID_REFERENCE_NUM,
	}

	/// <summary>
	/// The enum has five distinct values, 0 to 4, and All is the default.
	/// </summary>
	public enum TzInvoiceSelectEnum
	{
		All,
		NotConfirmedOpen,
		ConfirmedOpen,
		WholeClient,
		CustomOpen,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		invselStatusAll = All,
		// Namen der manuellen Zahlung (015 TzManualPaymentEditor): alle bzw. nur offene Rechnungen (wie TzInvoiceOpenStatus.OPEN)
		NoFilter = All,
		/// <summary>
		/// OnlyOpen, NotClosed, Open and NotConfirmedOpenProforma all equal NotConfirmedOpen, and
		/// AlsoInPaymentRun is the only other name for ConfirmedOpen. WholeClient and CustomOpen
		/// have no aliases.
		/// </summary>
		OnlyOpen = NotConfirmedOpen,
		// Rechnungsberichte (015 TzReportInvoicePropertiesControl): offene Rechnungen ohne bzw. mit denen im Zahlungslauf
		NotClosed = NotConfirmedOpen,
		AlsoInPaymentRun = ConfirmedOpen,
		// Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
		Open = NotConfirmedOpen,
		AllType = All,
		NotConfirmedOpenProforma = NotConfirmedOpen,
	}

	/// <summary>
	/// None is 0 and therefore the value of an unset field. The three sort keys are fixed at 1 to
	/// 3, each with one alias below, and Unknown also names None.
	/// </summary>
	public enum TzInvoiceReportOrder
	{
		None = 0,
		PartyNum = 1,
		PartyShortName = 2,
		PartyFreeNum = 3,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Unknown = None,
		// Rechnungsberichte (015 TzReportInvoicePropertiesControl): Sortierung nach Personennummer, Kurzname, freier Nummer
		OrderByPartyNum = PartyNum,
		OrderByPartyShortName = PartyShortName,
		OrderByFreeSortCode = PartyFreeNum,
	}

	/// <summary>
	/// The three states take 0 to 2 in declaration order, each with a localization ID and default
	/// text. NotProcessed is the default value, so an unset state reads as not processed.
	/// </summary>
	public enum TzInvoiceState
	{
		[TzLocalizationAttribute(537400, "Not Processed")]
		NotProcessed,
		[TzLocalizationAttribute(537401, "Processed")]
		Processed,
		[TzLocalizationAttribute(537402, "Paid")]
		Paid,
	}
}
