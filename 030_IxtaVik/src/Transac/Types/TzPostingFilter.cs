using System;

namespace IxtaVik
{

	[TzSetupTable(TzTable.Posting)]
	public enum TzPostingFilter
	{
		[TzDescription("Posting unique identifier", TzRequieredState.optional)]
		[TzField("postingID", TzFieldType.Guid)]
		postingID = 0,

		[TzDescription("Link to transaction", TzRequieredState.requiered)]
		[TzField("transactionFID", TzFieldType.Guid)]
		[TzJoin(TzTransactionFilter.transactionID)]
		[TzExportField(TzExportFieldKind.AlwaysExportable)]
		transactionFID,

		[TzDescription("Link to invoice(for invoice and payment transaction) ", TzRequieredState.both)]
		[TzField("invoiceFID", TzFieldType.Guid)]
		[TzJoin(TzInvoiceFilter.invoiceID)]
		[TzPostingInvoiceValidationInfo()]
		invoiceFID,

		[TzDescription("Link to account", TzRequieredState.requiered)]
		[TzField("accountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID)]
		accountFID,


		[TzDescription("Link to contra account if  = -1 then 'Div.'", TzRequieredState.both)]
		[TzField("contraAccountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID, "Contra")]
		contraAccountFID,

		[TzDescription("Link to cost center", TzRequieredState.both)]
		[TzField("costCenterFID", TzFieldType.Integer1m)]
		[TzJoin(TzCostCenterFilter.costcenterID)]
		[TzPostingCostCenterValidationInfo()]
		costCenterFID,

		[TzDescription("Link to vat", TzRequieredState.both)]
		[TzField("vatFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATFilter.vatID)]
		[TzPostingVATValidationInfo()]
		vatFID,

		[TzDescription("Link to VAT account", TzRequieredState.both)]
		[TzField("vatAccountFID", TzFieldType.Integer1m)]
		[TzJoin(TzAccountFilter.accountID, "VAT")]
		vatAccountFID,

		[TzDescription("Type of posting(Compound = 1, Invoice = 2, Payment = 3, WriteOff = 4, Discount = 5, Fee = 6, Difference = 7)", TzRequieredState.requiered)]
		[TzField("postingTypeFID", TzFieldType.Integer1m)]
		postingTypeFID,

		[TzDescription("Amount of posting", TzRequieredState.requiered)]
		[TzField("amount", TzFieldType.Decimal0)]
		[TzLocalization(258002, "amount")]
		amount,


		[TzDescription("Amount of posting in foreign currency", TzRequieredState.requiered)]
		[TzField("fcAmount", TzFieldType.Decimal0)]
		[TzLocalization(258003, "FC amount")]
		fcAmount,


		[TzDescription("Exchange rate of posting (If posting in foreign currency)", TzRequieredState.both)]
		[TzField("exchangeRate", TzFieldType.Decimal1)]
		[TzLocalization(34613, "Exch. rate")]
		exchangeRate,

		[TzDescription("VAT amount of posting", TzRequieredState.both)]
		[TzField("vatAmount", TzFieldType.Decimal0)]
		vatAmount,

		[TzDescription("VAT amount of posting in foreign currency", TzRequieredState.both)]
		[TzField("vatFcAmount", TzFieldType.Decimal0)]
		vatFcAmount,

		[TzDescription("VAT percent", TzRequieredState.both)]
		[TzField("vatPercent", TzFieldType.Decimal0)]
		vatPercent,

		[TzDescription("VAT Quote", TzRequieredState.both)]
		[TzField("vatQuote", TzFieldType.Decimal100)]
		vatQuote,

		[TzDescription("Posting text", TzRequieredState.optional)]
		[TzField("text", TzFieldType.String, 0, 255)]
		[TzAnonymizedField]
		text,

		[TzDescription("Free code of posting", TzRequieredState.optional)]
		[TzField("freeCode", TzFieldType.String, 0, 13)]
		[TzLocalization(34619, "Free Code")]
		[TzAnonymizedField]
		freeCode,


		[TzDescription("Shows is posting debit (true = 1) or credit (false = 0)", TzRequieredState.requiered)]
		[TzField("isDebit", TzFieldType.False)]
		isDebit,

		[TzDescription("Is VAT amount included or not", TzRequieredState.optional)]
		[TzField("isInclusive", TzFieldType.False)]
		isInclusive,

		[TzDescription("Whether posting invisible used for recurrent transaction", TzRequieredState.optional)]
		[TzField("isInvisible", TzFieldType.False)]
		isInvisible,


		[TzDescription("Index of posting within transaction", TzRequieredState.both)]
		[TzField("postingIndex", TzFieldType.Integer0)]
		postingIndex,

		// Spaltennamen des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance.FillPostings)
		Account_ID = accountFID,
		CostAllocationAccount_ID = vatAccountFID,
		Amount = amount,
		FCAmount = fcAmount,
		IsDebit = isDebit,
		CostAllocation_Amount = vatAmount,
		CostAllocation_FCAmount = vatFcAmount,
		// Spaltennamen der Aufrufer (009 und ältere Schemata)
		Account = accountFID,
		AccountFID = accountFID,
		flACCOUNT_ID = accountFID,
		POS_ACCOUNT_ID = accountFID,
		flAmount = amount,
		fldAMOUNT = amount,
		POS_AMOUNT = amount,
		ContraAccount = contraAccountFID,
		CostCenterFID = costCenterFID,
		fldCOSTCENTERFID = costCenterFID,
		ExchangeRate = exchangeRate,
		FcAmount = fcAmount,
		fldINVOICEFID = invoiceFID,
		InvoiceFID = invoiceFID,
		POS_INVOICE_ID = invoiceFID,
		flIS_DEBIT = isDebit,
		PostingFID = postingID,
		PostingID = postingID,
		PostingIndex = postingIndex,
		fldPOSTINGTYPE = postingTypeFID,
		PostingType = postingTypeFID,
		postingType = postingTypeFID,
		PostingTypeFID = postingTypeFID,
		POS_TEXT = text,
		Text = text,
		fldTRANSACTIONFID = transactionFID,
		Transaction = transactionFID,
		TransactionFID = transactionFID,
		TransactionID = transactionFID,
		VATAccountFID = vatAccountFID,
		VatAccountFID = vatAccountFID,
		VATAmount = vatAmount,
		VatAmount = vatAmount,
		VATFCAmount = vatFcAmount,
		VatFCAmount = vatFcAmount,
		VatFcAmount = vatFcAmount,
		PosVatId = vatFID,
		VATFID = vatFID,
		VatId = vatFID,
		VATPercent = vatPercent,
		VATQuote = vatQuote,
		VatQuote = vatQuote,
	}
}
