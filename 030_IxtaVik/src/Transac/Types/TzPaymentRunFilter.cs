/*
 * Describes the PaymentRun table to attribute-driven code in two enums. TzPaymentRunFilter lists
 * the table's own columns, each with a column name, a field type, a requirement state and, for
 * keys, a join target. TzPaymentRunFrnFilter lists values taken from other tables through
 * TzReference, plus a few fields declared with TzField. Both enums end with aliases that reuse an
 * earlier member's value, so Enum.Parse on an alias name yields the same value as the column it
 * names.
 */
namespace IxtaVik
{

	/// <summary>
	/// Values are implicit from 0: paymentRunID 0, bankAccountFID 1, valueDate 2, up to sentDate 7.
	/// Inserting a member renumbers every later one, while the aliases follow by name.
	/// </summary>
	[TzSetupTable(TzTable.PaymentRun)]
	public enum TzPaymentRunFilter
	{
		/// <summary>
		/// The key joins to TzTransactionFilter.transactionID. Every alias below that names a
		/// payment, a transaction or a Guid resolves to this value, 0.
		/// </summary>
		[TzDescription("PaymentRun unique identifier(same as payment and transaction)", TzRequieredState.requiered)]
		[TzField("paymentRunID", TzFieldType.Guid)]
		[TzJoin(TzTransactionFilter.transactionID)]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		paymentRunID,

		[TzDescription("Link to internal Bank Account", TzRequieredState.requiered)]
		[TzField("bankAccountFID", TzFieldType.Integer1m)]
		[TzJoin(TzBankAccountFilter.bankAccountID)]
		bankAccountFID,

		[TzDescription("Date, on which Payment Run was proposed", TzRequieredState.requiered)]
		[TzField("valueDate", TzFieldType.Date)]
		valueDate,

		[TzDescription("Shows was Payment Run printed(true = 1)", TzRequieredState.optional)]
		[TzField("isPrinted",TzFieldType.False)]
		isPrinted,

		[TzDescription("Shows whether Payment Run was sent (true = 1", TzRequieredState.optional)]
		[TzField("isSent", TzFieldType.False)]
		isSent,

		[TzDescription("Shows whether Payment Run was included to payment order file", TzRequieredState.optional)]
		[TzField("isInFile", TzFieldType.False)]
		isInFile,

		[TzDescription("Shows whether Payment Run is instant pain 001 payment", TzRequieredState.optional)]
		[TzField("isInstant", TzFieldType.False)]
		isInstant,

		[TzDescription("Date Payment Run was sent on", TzRequieredState.requiered)]
		[TzField("sentDate", TzFieldType.Date)]
		sentDate,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		BankAccountFID = bankAccountFID,
		/// <summary>
		/// Several aliases share one value. For example, BankAccountId, AccountID and
		/// BankAccountBankAccount all equal bankAccountFID (1). For such values Enum.ToString may
		/// return any of the names, so go from name to value with Enum.Parse rather than relying on
		/// the name a value converts back to.
		/// </summary>
		BankAccountId = bankAccountFID,
		FileDone = isInFile,
		IsPrinted = isPrinted,
		IsTransmitted = isSent,
		Guid = paymentRunID,
		PaymentFID = paymentRunID,
		PaymentID = paymentRunID,
		PaymentRunID = paymentRunID,
		paymentTransactionFID = paymentRunID,
		TransactionFID = paymentRunID,
		transactionFID = paymentRunID,
		/// <summary>
		/// Date, ExecutionDate, discDate and StatementDate all map to valueDate (2), not to
		/// sentDate.
		/// </summary>
		Date = valueDate,
		ExecutionDate = valueDate,
		ValueDate = valueDate,
		AccountID = bankAccountFID,
		BankAccountBankAccount = bankAccountFID,
		isTransferred = isSent,
		discDate = valueDate,
		StatementDate = valueDate,
	}

	/// <summary>
	/// Uses the same table as above, with an extra true argument. Each TzReference gives a column
	/// name, the TzPaymentRunFilter key it goes through, and a member of another table's filter.
	/// paymentRunID leads to transaction values and bankAccountFID leads to bank account values.
	/// </summary>
	[TzSetupTable(TzTable.PaymentRun, true)]
	public enum TzPaymentRunFrnFilter
	{

		[TzReference("clientFID", TzPaymentRunFilter.paymentRunID, TzTransactionFrnFilter.clientFID)]
		clientFID,

		[TzReference("fiscalYearFID",TzPaymentRunFilter.paymentRunID, TzTransactionFilter.fiscalYearFID)]
		fiscalYearFID,

		[TzReference("bankName", TzPaymentRunFilter.bankAccountFID, TzBankAccountFrnFilter.bankName)]
		[TzDescription("Name of linked bank", TzRequieredState.optional)]
		[TzValidationField]
		bankName,

		[TzReference("bankAccountName", TzPaymentRunFilter.bankAccountFID, TzBankAccountFilter.name)]
		[TzDescription("Name of linked bank account", TzRequieredState.optional)]
		[TzValidationField]
		bankAccountName,

		[TzReference("bankConnectionSettingsFID", TzPaymentRunFilter.bankAccountFID, TzBankAccountFilter.bankConnectionSettingsFID)]
		bankConnectionSettingsFID,

		[TzReference("bankAccountIban", TzPaymentRunFilter.bankAccountFID, TzBankAccountFilter.iban)]
		bankAccountIban,

		[TzReference("bankAccountTypeFID", TzPaymentRunFilter.bankAccountFID, TzBankAccountFilter.bankAccountTypeFID)]
		bankAccountTypeFID,

		[TzReference("bankAddress",TzPaymentRunFilter.bankAccountFID, TzBankAccountFrnFilter.bankAddress)]
		bankAddress,

		[TzReference("bankCity", TzPaymentRunFilter.bankAccountFID, TzBankAccountFrnFilter.bankCity)]
		bankCity,

		[TzReference("bankZipCode", TzPaymentRunFilter.bankAccountFID, TzBankAccountFrnFilter.bankZipCode)]
		bankZipCode,

		[TzReference("bankAccountAccountNumber", TzPaymentRunFilter.bankAccountFID, TzBankAccountFilter.accountNum)]
		bankAccountAccountNumber,

		[TzReference ("docDate", TzPaymentRunFilter.paymentRunID, TzTransactionFilter.docDate)]
		docDate,

		[TzReference("paymentNum", TzPaymentRunFilter.paymentRunID, TzTransactionFilter.docNum)]
		[TzDescription("Number of linked transaction", TzRequieredState.optional)]
		[TzValidationField]
		paymentNum,

		[TzField("isGeneratedOriginalID",TzFieldType.False, false)]
		isGeneratedOriginalID,

		[TzReference("isDeleted", TzPaymentRunFilter.paymentRunID, TzTransactionFilter.isDeleted)]
		isDeleted,

		/// <summary>
		/// valutaDatum and docDate reference the same TzTransactionFilter.docDate under two column
		/// names.
		/// </summary>
		[TzReference("valutaDatum", TzPaymentRunFilter.paymentRunID, TzTransactionFilter.docDate)]
		valutaDatum,

		/// <summary>
		/// latestState through latestIsSent use TzField with a TzCriteriaFilter member instead of a
		/// TzReference. fee, rate and invoiceCurrencyFID pass false as the third argument, as
		/// isGeneratedOriginalID does.
		/// </summary>
		[TzField("latestState",TzFieldType.Integer0, TzCriteriaFilter.paymentRun_latestState)]
		latestState,

		[TzField("isAccepted", TzFieldType.Integer0, TzCriteriaFilter.paymentRun_isAccepted)]
		isAccepted,

		[TzField("latestBankMessage", TzFieldType.String,TzCriteriaFilter.paymentRun_latestBankMessage)]
		latestBankMessage,

		[TzField("latestIsSent",TzFieldType.False,TzCriteriaFilter.paymentRun_latestisSent)]
		latestIsSent,

		[TzField("fee", TzFieldType.Decimal0, false)]
		fee,

		[TzField("rate", TzFieldType.Decimal1, false)]
		rate,

		[TzField("invoiceCurrencyFID", TzFieldType.Integer1m, false)]
		invoiceCurrencyFID,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		ClientFID = clientFID,
		clientID = clientFID,
		/// <summary>
		/// In this enum, valueDate is an alias of docDate (11). It is a different member from
		/// TzPaymentRunFilter.valueDate (2), because the two enums are separate types.
		/// </summary>
		valueDate = docDate,
		FiscalYear = fiscalYearFID,
		fiscalYearID = fiscalYearFID,
		Charge = fee,
		totalFee = fee,
		// Kurs und Währung der Rechnungen des Zahlungslaufs (015 TzFormReconcilationPaymentRun)
		defaultExchangeRateFID = rate,
		defaultExchangeScaleFID = invoiceCurrencyFID,
	}
}
