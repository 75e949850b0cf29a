using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'ai_transaction'.</summary>
    /// <remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.Transaction)]
	public enum TzTransactionFilter // : int
	{
		/// <summary>Transaction unique identifier</summary>
		[TzDescription("Transaction unique identifier", TzRequieredState.requiered)]
		[TzField("transactionID", TzFieldType.Guid)]
        [TzJoin(TzInvoiceFilter.invoiceID, TzPaymentFilter.paymentID, TzPaymentRunFilter.paymentRunID)]
		transactionID,

		/// <summary>Link to fiscal year</summary>
		[TzDescription("Link to fiscal year", TzRequieredState.optional)]
		[TzField("fiscalYearFID", TzFieldType.Integer1m)]
		[TzJoin(TzFiscalYearFilter.fiscalYearID)]
		[TzExportField(TzExportFieldKind.AutoExportable)]
		fiscalYearFID,

		/// <summary>Type of transaction(Simple = 1, Compound = 2, Invoice = 3, Payment = 4)</summary>
		[TzDescription("Type of transaction(Simple = 1, Compound = 2, Invoice = 3, Payment = 4)", TzRequieredState.requiered)]
		[TzField("transactionTypeFID", TzFieldType.Integer0)]
		transactionTypeFID,

		/// <summary>Link to user which edit transaction last time</summary>
		[TzDescription("Link to user which edit transaction last time", TzRequieredState.optional)]
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
		[TzTransactionUserValidationInfo]
		userFID,

		/// <summary>Link to user which created transaction</summary>
		[TzDescription("Link to user which created transaction", TzRequieredState.optional)]
		[TzField("creatorFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID, "Creator", TzRemoveConstraint.Resolve)]
		[TzTransactionUserValidationInfo]
		creatorFID,

		/// <summary>Transaction document number</summary>
		[TzDescription("Transaction document number", TzRequieredState.requiered)]
		[TzLocalization(34601, "Doc#")]
		[TzField("docNum", TzFieldType.Integer1m)]
		docNum,

		/// <summary>Transaction Document Type</summary>
		[TzDescription("Transaction Document Type", TzRequieredState.optional)]
		[TzField("docType", TzFieldType.String, 0, 2)]
		docType,

		/// <summary>Date of transaction</summary>
		[TzDescription("Date of transaction", TzRequieredState.requiered)]
		[TzField("docDate", TzFieldType.Date)]
		[TzXmlDateReplaceField(TzTransactionFilter.docDate)]
		[TzLocalization(34602, "Doc. date")]
		docDate,

		/// <summary>Date of last transaction modifying</summary>
		[TzDescription("Date of last transaction modifying", TzRequieredState.optional)]
		[TzField("modifyDate", TzFieldType.DateTime)]
		[TzDateFieldIncrease(false)]
		modifyDate,

		/// <summary>Date of transaction creation</summary>
		[TzDescription("Date of transaction creation", TzRequieredState.optional)]
		[TzField("creationDate", TzFieldType.DateTime)]
		[TzDateFieldIncrease(false)]
		creationDate,

		/// <summary>Shows is transaction confirmed (true = 1) Used for Payment Run</summary>
		[TzDescription("Shows is transaction confirmed (true = 1) Used for Payment Run", TzRequieredState.optional)]
		[TzField("isConfirmed", TzFieldType.True)]
		isConfirmed,

		/// <summary>Shows is transaction deleted (true = 1) or modified</summary>
		[TzDescription("Shows is transaction deleted (true = 1) or modified", TzRequieredState.optional)]
		[TzField("isDeleted", TzFieldType.False)]
		isDeleted,

		/// <summary>Transaction barcode</summary>
		[TzDescription("Transaction barcode", TzRequieredState.optional)]
		[TzField("barCode", TzFieldType.String, 0, 64)]
		[TzAnonymizedField()]
		[TzLocalization(46571, "Bar Code")]
        barCode,

		/// <summary>Whether transaction is linked to document in DMS</summary>
		[TzDescription("Whether transaction is linked to document in DMS", TzRequieredState.optional)]
		[TzField("hasDocument", TzFieldType.False)]
		hasDocument,
	}

	/// <summary>Filter for combination of fields from <see cref="TzTransaction"/> or joined or combined
	/// tables, which can be referenced only in QueryRecordTable(), ExportTable() and
	/// ReportQuery() operations.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.Transaction, true)]
	public enum TzTransactionFrnFilter // : int
	{
		/// <summary>Foreign key field 'clientFID' (of type 'addresses') of the table 'ai_fiscal_year' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("clientFID", TzTransactionFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
		clientFID,

		/// <summary>Is a name of client, created in the table 'ai_client'. </summary>
        [TzReference("clientName", TzTransactionFilter.fiscalYearFID, TzFiscalYearFrnFilter.clientName)]
		clientName,

		/// <summary>Foreign key field 'name' (of type 'string') of the table 'ai_fiscal_year' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("fiscalYearName", TzTransactionFilter.fiscalYearFID, TzFiscalYearFilter.name)]
		fiscalYearName,

		/// <summary>Name of user who edited transaction last time</summary>
		[TzDescription("Name of linked user", TzRequieredState.optional)]
		[TzReference("userName", TzTransactionFilter.userFID, TzUserAccountFilter.name)]
		[TzValidationField]
		userName,

		/// <summary>Name of user who created transaction</summary>
		[TzDescription("Name of user who created transaction", TzRequieredState.optional)]
		[TzReference("creatorName", TzTransactionFilter.creatorFID, TzUserAccountFilter.name)]
		[TzValidationField]
		creatorName,

		/// <summary>Foreign key field 'defDocumentNumberFID' (of type 'fkField') of the table 'ai_fiscal_year' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("numRangeFID", TzTransactionFilter.fiscalYearFID, TzFiscalYearFilter.defDocumentNumberFID)]
		numRangeFID,

		/// <summary>Foreign key field 'invoiceNum' (of type 'fkField') of the table 'ai_invoice' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("invoiceNum", TzTransactionFilter.transactionID, TzInvoiceFilter.invoiceNum)]
		invoiceNum,

		/// <summary>Foreign key field 'freeInvoiceNum' (of type 'text') of the table 'ai_invoice' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("freeInvoiceNum", TzTransactionFilter.transactionID, TzInvoiceFilter.freeInvoiceNum)]
		freeInvoiceNum,

		/// <summary>Foreign key field 'personRoleFID' (of type 'integer') of the table 'ai_invoice' of referenced 
		/// record of <see cref="TzTransaction"/>.</summary>
		[TzReference("personRoleFID", TzTransactionFilter.transactionID, TzInvoiceFilter.personRoleFID)]
		personRoleFID,

		/// <summary>Filter for a 'hasAnyDocument' field of type 'bool'.</summary>
		[TzField("hasAnyDocument", TzFieldType.False, TzCriteriaFilter.transaction_HasAnyDocument)]
		hasAnyDocument,

		/// <summary>Filter for a 'transactionEditorTypeFID' field of type 'integer'.</summary>
		[TzField("transactionEditorTypeFID", TzFieldType.Integer0, false)]
		transactionEditorTypeFID,

		/// <summary>Filter for a 'warningDocDate' field of type 'bool'.</summary>
		[TzField("warningDocDate", TzFieldType.True, false)]
		warningDocDate,

		/// <summary>Filter for a 'warningDocNum' field of type 'bool'.</summary>
		[TzField("warningDocNum", TzFieldType.True, false)]
		warningDocNum,

		/// <summary>Filter for a 'warningDocNumLess' field of type 'bool'.</summary>
		[TzField("warningDocNumLess", TzFieldType.True, false)]
		warningDocNumLess,

		/// <summary>Filter for a 'autoSetContraAccount' field of type 'bool'.</summary>
		[TzField("autoSetContraAccount", TzFieldType.True, false)]
		autoSetContraAccount,

		/// <summary>Filter for a 'originalNum' field of type 'integer'.</summary>
		[TzLocalization(150334, "Original Doc#")]
		[TzField("originalNum", TzFieldType.Integer1m, false)]
		originalNum,

		/// <summary>Filter for a 'withAdditionalData' field of type 'bool'.</summary>
		[TzField("withAdditionalData", TzFieldType.False, false)]
		withAdditionalData,

		/// <summary>Filter for a 'reportFID' field of type 'guid'.</summary>
		[TzField("reportFID", TzFieldType.Guid, false)]
		reportFID,

		/// <summary>Filter for a 'vatAutoDefault' field of type 'bool'.</summary>
		[TzField("vatAutoDefault", TzFieldType.True, false)]
		vatAutoDefault,

		/// <summary>Filter for a 'amount' field of type 'decimal'.</summary>
		[TzField("amount", TzFieldType.Decimal0, false)]
		amount,

		/// <summary>Filter for a 'fcAmount' field of type 'decimal'.</summary>
		[TzField("fcAmount", TzFieldType.Decimal0, false)]
		fcAmount,

		/// <summary>Filter for a 'exchangeRate' field of type 'decimal'.</summary>
		[TzField("exchangeRate", TzFieldType.Decimal1, false)]
		exchangeRate,

		/// <summary>Filter for a 'debitAccount' field of type 'string'.</summary>
		[TzField("debitAccount", TzFieldType.String, false)]
		debitAccount,

		/// <summary>Filter for a 'creditAccount' field of type 'string'.</summary>
		[TzField("creditAccount", TzFieldType.String, false)]
		creditAccount,

		/// <summary>Filter for a 'vatCode' field of type 'string'.</summary>
		[TzField("vatCode", TzFieldType.String, false)]
		vatCode,

		/// <summary>Filter for a 'vatRate' field of type 'decimal'.</summary>
		[TzField("vatRate", TzFieldType.Decimal0, false)]
		vatRate,

		/// <summary>Filter for a 'text' field of type 'string'.</summary>
		[TzField("text", TzFieldType.String, false)]
		text,

		/// <summary>Filter for a 'freeCode' field of type 'string'.</summary>
		[TzField("freeCode", TzFieldType.String, false)]
		freeCode,
	}

	/// <summary>List of available aliases(used in <see cref="ObbenixDataset"/> queries).</summary>
    /// <remarks>Auto-generated summary.</remarks>
	public enum TzTransactionStringAliases // : int
	{
        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName(537250, "DocNum")]
		[TzLocalization(537251, "Doc#")]
		[TzDSStringAlias(TzTransactionStringAliases.docNum, TzTransactionFilter.docNum, new string[] { "DocNum" })]
		docNum,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName(537252, "DocDate")]
		[TzLocalization(537253, "Document Date")]
		[TzDSStringAlias(TzTransactionStringAliases.docDate, TzTransactionFilter.docDate, new string[] { "DocDate" })]
		docDate,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName(537254, "BarCode")]
		[TzLocalization(537255, "Barcode")]
		[TzDSStringAlias(TzTransactionStringAliases.barCode, TzTransactionFilter.barCode, new string[] { "BarCode" })]
		barCode,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName(537256, "DocType")]
		[TzLocalization(537257, "Document Type")]
		[TzDSStringAlias(TzTransactionStringAliases.docType, TzTransactionFilter.docType, new string[] { "DocType" })]
		docType,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName(537102, "FiscalYearName")]
		[TzLocalization(537103, "Current fiscal year name")]
		[TzDSStringAlias(TzTransactionStringAliases.fiscalYearName, TzTransactionFrnFilter.fiscalYearName, new string[] { "FiscalYearName" })]
		fiscalYearName,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("Amount", "ALN")]
		[TzLocalizationAttribute("Amount", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.amount, TzTransactionFrnFilter.amount, new string[] { "Amount" })]
		amount,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("FcAmount", "ALN")]
		[TzLocalizationAttribute("FcAmount", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.fcAmount, TzTransactionFrnFilter.fcAmount, new string[] { "FcAmount" })]
		fcAmount,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("ExchangeRate", "ALN")]
		[TzLocalizationAttribute("ExchangeRate", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.exchangeRate, TzTransactionFrnFilter.exchangeRate, new string[] { "ExchangeRate" })]
		exchangeRate,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("DebitAccount", "ALN")]
		[TzLocalizationAttribute("DebitAccount", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.debitAccount, TzTransactionFrnFilter.debitAccount, new string[] { "DebitAccount" })]
		debitAccount,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("CreditAccount", "ALN")]
		[TzLocalizationAttribute("CreditAccount", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.creditAccount, TzTransactionFrnFilter.creditAccount, new string[] { "CreditAccount" })]
		creditAccount,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("VatCode", "ALN")]
		[TzLocalizationAttribute("VatCode", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.vatCode, TzTransactionFrnFilter.vatCode, new string[] { "VatCode" })]
		vatCode,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("VatRate", "ALN")]
		[TzLocalizationAttribute("VatRate", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.vatRate, TzTransactionFrnFilter.vatRate, new string[] { "VatRate" })]
		vatRate,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("Text", "ALN")]
		[TzLocalizationAttribute("Text", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.text, TzTransactionFrnFilter.text, new string[] { "Text" })]
		text,

        /// <summary>Names of queried fields to/from <see cref="TzTransaction"/></summary>
		[TzAliasLocName("FreeCode", "ALN")]
		[TzLocalizationAttribute("FreeCode", null, "ALD")]
		[TzDSStringAlias(TzTransactionStringAliases.freeCode, TzTransactionFrnFilter.freeCode, new string[] { "FreeCode" })]
		freeCode,
	}

}
