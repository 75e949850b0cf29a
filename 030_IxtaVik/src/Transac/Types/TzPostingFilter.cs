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
		AccountNo = accountFID,
		PO03_AccountFID = accountFID,
		TAccountFID = accountFID,
		tPostingAccountFID = accountFID,
		AmountHC = amount,
		BaseAmountInvoiceCurrency = amount,
		BaseLocalValue = amount,
		LocalAmount = amount,
		tPostingAmount = amount,
		AccountToFID = contraAccountFID,
		tPostingContraAccountFID = contraAccountFID,
		CCostCenterID = costCenterFID,
		flBal_Cost_Center_ID = costCenterFID,
		TCostCenterFID = costCenterFID,
		CurrencyRate = exchangeRate,
		currencyRate = exchangeRate,
		DocExchangeRate = exchangeRate,
		DocRate = exchangeRate,
		POS_CURRENCY_EXCH = exchangeRate,
		AmountFC = fcAmount,
		amountFC = fcAmount,
		AmountInTransCurrency = fcAmount,
		AmountInvoiceCurrency = fcAmount,
		AmountTransCurrency = fcAmount,
		BaseForeignValue = fcAmount,
		fldAMOUNTFC = fcAmount,
		POS_AMOUNT_CUR = fcAmount,
		TzAmountFrn = fcAmount,
		AddressFID = invoiceFID,
		InvoiceGUID = invoiceFID,
		InvoiceGuid = invoiceFID,
		LinkInvoiceFID = invoiceFID,
		postInvoiceFID = invoiceFID,
		RelatedInvoiceFID = invoiceFID,
		BooleanDebit = isDebit,
		IncDecSaldo = isDebit,
		InvoiceBalanceIsDebit = isDebit,
		Post_Debit = isDebit,
		tPostingIsDebit = isDebit,
		BooleanAmountInclVat = isInclusive,
		VATInclusive = isInclusive,
		InvisibleAktive = isInvisible,
		GUID = postingID,
		ID = postingID,
		tzptGuid = postingID,
		DocLineNumber = postingIndex,
		Index = postingIndex,
		internalPosition = postingIndex,
		itemNumber = postingIndex,
		LineNumber = postingIndex,
		Order = postingIndex,
		ordinalNumber = postingIndex,
		PO21_PostingNumber = postingIndex,
		PositionNumber = postingIndex,
		Post_LineNumber = postingIndex,
		postLineNo = postingIndex,
		seqNumber = postingIndex,
		Sequence = postingIndex,
		Sorter = postingIndex,
		SortOrder = postingIndex,
		TransactionPositionNumber = postingIndex,
		POS_TYPE = postingTypeFID,
		PostTyp = postingTypeFID,
		Type = postingTypeFID,
		Comment = text,
		DescrString = text,
		PO16_BookingContent = text,
		PostText = text,
		PaymentFID = transactionFID,
		PO01_TransactionFID = transactionFID,
		Post_TransactionID = transactionFID,
		pstgCreateTransactionFID = transactionFID,
		TransactionGUID = transactionFID,
		transactionHdrFID = transactionFID,
		TransactionRes = transactionFID,
		tzptTXID = transactionFID,
		TzRel_Transaction = transactionFID,
		tPostingVATAccountFID = vatAccountFID,
		TVATCodeAccountFID = vatAccountFID,
		AmountVat = vatAmount,
		tPostingVATAmount = vatAmount,
		VATLocalValue = vatAmount,
		AmountVatInTransCurrency = vatFcAmount,
		TzVATAmountFrn = vatFcAmount,
		VATAmountFC = vatFcAmount,
		vatAmountFC = vatFcAmount,
		VatAmountFrn = vatFcAmount,
		VATForeignValue = vatFcAmount,
		POS_VATID = vatFID,
		TVATCodeFID = vatFID,
		vatCodeFID = vatFID,
		POS_VAT_CALC_RATE = vatPercent,
		VATRate = vatPercent,
		VatRate = vatPercent,
		vatRate = vatPercent,
		vatRateRate = vatPercent,
		quote = vatQuote,
		AccountID = accountFID,
		AccountNum = accountFID,
		Posting_AccountFID = accountFID,
		AmountBook = amount,
		Betrag = amount,
		pfAmount = amount,
		Posting_Amount = amount,
		psP_Betrag = amount,
		ValueLc = amount,
		ContraAccountFID = contraAccountFID,
		ContraAccountID = contraAccountFID,
		iFID_Kost1 = costCenterFID,
		pfCostCenter = costCenterFID,
		Posting_CostCenterFID = costCenterFID,
		PROJECT_ID = costCenterFID,
		CurrRate = exchangeRate,
		pfExchangeRate = exchangeRate,
		Posting_ExchangeRate = exchangeRate,
		psP_Faktor = exchangeRate,
		AmountFrn = fcAmount,
		pfFCAmount = fcAmount,
		Posting_FcAmount = fcAmount,
		ValueFc = fcAmount,
		FREE_CODE = freeCode,
		FreeCode = freeCode,
		FreeField1 = freeCode,
		FreieCodierung = freeCode,
		psP_FreeCode = freeCode,
		INVOICE_ID = invoiceFID,
		Debit = isDebit,
		IS_DEBIT = isDebit,
		pfDebitCredit = isDebit,
		Posting_IsDebit = isDebit,
		XSollHaben = isDebit,
		IsInclusive = isInclusive,
		IsVATInclusive = isInclusive,
		Posting_IsInclusive = isInclusive,
		VATIsInclusive = isInclusive,
		POSTING_INVISIBLE = isInvisible,
		BuchungsNr = postingIndex,
		psP_Postingindex = postingIndex,
		QueueNum = postingIndex,
		SEQ_NUM = postingIndex,
		Zeile = postingIndex,
		Posting_Type = postingTypeFID,
		psP_Postingtype = postingTypeFID,
		SatzArt = postingTypeFID,
		Description = text,
		FreeText = text,
		Posting_Text1 = text,
		postingText = text,
		psP_Text = text,
		TEXT = text,
		Text1 = text,
		TextTrimmed = text,
		Zusatztext = text,
		BlgGUID = transactionFID,
		Posting_TransactionFID = transactionFID,
		TRANSACTION_ID = transactionFID,
		TransactionGuid = transactionFID,
		Posting_VatAccountFID = vatAccountFID,
		VACCID = vatAccountFID,
		VATIFAcctID = vatAccountFID,
		Posting_VatAmount = vatAmount,
		psP_VATAmount = vatAmount,
		VAT_HomeAmount = vatAmount,
		VatAmountBook = vatAmount,
		VatAmountFC = vatFcAmount,
		VATAmountFrn = vatFcAmount,
		Posting_VatFID = vatFID,
		VAT_ID = vatFID,
		VatFID = vatFID,
		VATID = vatFID,
		VatID = vatFID,
		VAT_Percent = vatPercent,
		VatPercent = vatPercent,
		VatPercentage = vatPercent,
		VATPercentage = vatPercent,
		QUOTE = vatQuote,
		Quote = vatQuote,

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		VATType = vatQuote,
		Rate = exchangeRate,
		BookingType = postingTypeFID,
		DebitAccID = accountFID,
		CreditAccID = contraAccountFID,
		DebitMY = amount,
		DebitFC = fcAmount,
		DebitVATAmountMY = vatAmount,
		DebitVATAmountFC = vatFcAmount,
		CurrencyValue = fcAmount,
		NetValue = amount,
		TaxValue = vatAmount,
		TxtMarker = freeCode,
		UnknownID = costCenterFID,
		#endregion

		#region Aliasnamen (009 PostingFinder der MWST-Rechner)
		// Bedeutung aus PostingFinder.MapPostings: Amount(Betrag, MWST-Betrag, Rate(Satz, Quote)), Posting(..., isDebit, ...)
		POS_AMOUNT_BASIS = vatAmount,
		POS_AMOUNT_BASIS_CUR = vatFcAmount,
		POS_VAT_CALC_VAL = vatQuote,
		POS_IS_VATCALC = isDebit,
		#endregion
		// Namen der Sammelbuchung (015 TzCompoundTransactionEditor): Feld Frei
		Posting_Text2 = freeCode,
		// Namen der Hauptbuch-Masken von 015 (Budget, Fremdwährungsbewertung, MWST-/Bewertungs-Fehlbuchungen)
		// Budget-Tabelle des Servers (009 OnBudget): die Konto-Spalte neben den Periodenspalten
		Current = accountFID,
		DebitCreditFX = isDebit,
		DebitCreditForHome = isDebit,
		// MWST-Code der Buchung (-1: ohne MWST)
		VATBasedOn = vatFID,
		VAT_Mode = vatFID,
		// Buchung eines Personenkontos: Verweis auf die Rechnung (Guid)
		PartyID = invoiceFID,
		ParentPersonID = invoiceFID,
		GrossAmount = amount,
		GrossHomeAmount = amount,
		// Bewertung: Kostenstellen-Teilbuchung (TzPostingType.SubPosting)
		RecPartFID = postingTypeFID,
		// Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): Art der Zeile, Konto
		pfReferenceFID = postingTypeFID,
		pfAccountCode = accountFID,
		// Namen der Rückbuchungen (015 TzFormBackPostingsCF): Betrag der Seite (Rückbuchungen ohne MWST)
		DebitGrossAmount = amount,
		DebitGrossFcAmount = fcAmount,
		// Namen der Rückbuchungen (015 TzFormBackPostings): Soll-Seite, Zeile im Beleg (1: erste Zeile, wie QueueNum in TzFormBackPostingsCF), Rechnung der Zeile
		Sign = isDebit,
		Confirmed = postingIndex,
		// Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate)
		DebitCreditFlag = isDebit,
		// Name, unter dem die Buchungsliste einer Rechnung (015 TzGridInvoiceDetail) den Buchungstext liest
		AccruedFinanceText = text,
		// Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet (MWST-Satz und -Anteil der Buchung)
		Umsatz = vatPercent,
		PercentAmount = vatQuote,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet (Gegenkonto, Beleg- und Rechnungsbezug, Konto, MWST-Satz, Text)
		bookAccountFID = contraAccountFID,
		postingFID = transactionFID,
		entryFID = invoiceFID,
		postingAccountFID = accountFID,
		dbl_VATRate = vatPercent,
		posting_Text = text,
		// Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Buchungen liest (MWST-Beträge als Differenz brutto - netto, Soll/Haben der ersten Buchung)
		KeyAmount = vatAmount,
		KeyFCAmount = vatFcAmount,
		Contra = isDebit,
		// Name, unter dem die Rechnungsmaske (015) die erste Buchung erkennt (Vorgabetext 1)
		postingTextIndex = postingIndex,
		// Fehlbuchungen der Bewertung (015 TzFormValuationWrongPostings): die Soll-Buchung trägt Belegnummer und Auswahl
		// des Belegs (wie DebitCreditForHome in TzFormVATWrongPostings)
		IsClosed = isDebit,
		// Fremdwährungsbewertung (015 TzValuationFCAccountsNavPane, TzFormValuationFCAccounts): Merker der Buchungen mit
		// Rückbuchung (Bewertungs- und Rückbuchung, die Maske zeigt dort Belegnummer und Auswahl). Die Bewertungsbuchungen
		// sind ohne MWST, ihr MWST-Merker "inklusive" ist frei (keine eigene Spalte im Schema)
		Backposting = isInclusive,
		IsClosing = isInclusive,
		// Fremdwährungsbewertung (015 TzFormValuationFCAccounts): Art der Buchung (BalanceType.OpeningTransaction grau)
		BalanceType = postingTypeFID,
		// Konsolidierungslauf (009 TransactionSQL_consolidation.Generate.cs): Betrag der Buchung, Soll/Haben steht in isDebit
		DebitAmount = amount,
		DebitAmountFC = fcAmount,
		// Namen, unter denen die BizBus-Mapper (009 InvoiceMapper, PaymentMapper, InvoicePaymentsQueryMsgHandler) die Buchungen
		// lesen: je Beleg (der Beleg einer Rechnung trägt ihre ID), je Rechnung der Zahlung, Betrag; eine Zahlung eines
		// Debitors steht im Haben und zählt positiv
		Guid = transactionFID,
		ParentGuid = invoiceFID,
		TransactionAmount = amount,
		CreditPosting = isDebit,
	}
}
