/*
 * Each TzCriteriaFilter member carries, in its TzSQLQuery attribute, a SQL Server expression that
 * yields a computed value or condition, so the member names a query fragment rather than holding
 * data itself. The expressions refer to the row being evaluated through [%Table%] tokens and take
 * outside values through ? placeholders; the attribute's array lists one TzFieldParam per ? in the
 * order the ? appear. Most members return one scalar per row: a label picked by ID with a stored
 * fallback, a bit from EXISTS or from a COUNT cast to bit, a balance built from Balance, Posting
 * or InvoiceBalance rows, or a default such as -1, 0 or an empty string when a subquery finds
 * nothing. The members named with IDs_by or IDs_with select a column of IDs from parameters alone,
 * with no row token.
 */
namespace IxtaVik {
	public enum TzCriteriaFilter : int {
		/// <summary>
		/// Picks a #n# token by bankAccountTypeID 1 to 3; for any other ID the CASE yields NULL and
		/// IsNull falls back to the row's own name. The explicit values here and further down match
		/// the implicit count, because an int enum member without a value takes the previous value
		/// plus one; inserting a member in the middle shifts every implicit value after it.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%BankAccountType%].bankAccountTypeID = 1 THEN #531807# WHEN [%BankAccountType%].bankAccountTypeID = 2 THEN #531809# WHEN [%BankAccountType%].bankAccountTypeID = 3 THEN #531808# END), [%BankAccountType%].name)")]
		bankAccountTypeName = 0,
		/// <summary>
		/// Signed sum of amounts from Payment rows of paymentTransactionTypeFID 3 whose Transaction
		/// is neither confirmed nor deleted and whose PaymentRun belongs to this bank account. The
		/// factor 5-2*personRoleFID is +1 for role 2 and -1 for role 3, so 500 on role 2 and 200 on
		/// role 3 sum to 300. PaymentRun is joined by paymentRunID = paymentID; with no matching
		/// rows the SUM is NULL and IsNull returns 0.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT SUM((5-2*personRoleFID)*amount)--(receivables - payables)\n                            FROM Payment BAPayment\n                            LEFT JOIN [Transaction] BATran on BATran.transactionID = BAPayment.paymentID\n                            LEFT JOIN PaymentRun BAPaymentRun on BAPaymentRun.paymentRunID = BAPayment.paymentID\n                            WHERE BAPayment.paymentTransactionTypeFID = 3 AND BATran.isConfirmed = 0  AND BATran.isDeleted = 0 \n                            AND BAPaymentRun.bankAccountFID = [%BankAccount%].bankAccountID),0)")]
		bankAccount_PaymentRun,
		/// <summary>
		/// Booked balance of the bank account's ledger account in the fiscal year passed as ?, plus
		/// the bank account's creditLine. The CASE picks the formula by the joined Account's
		/// accTypeFID: types 1 and 4 take debit minus credit, types 2 and 3 credit minus debit,
		/// types 1 and 2 add startingBalance, and type 2 also folds in the resultCF columns. Type 1
		/// example: debit 1200, credit 300, starting 500 and creditLine 1000 give 2400. With no
		/// Balance row for that year the subquery is NULL, and so is the sum, because creditLine is
		/// added outside any IsNull.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN BAAccount.accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + BAAccount.startingBalance \n                        WHEN BAAccount.accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + BAAccount.startingBalance\n                        WHEN BAAccount.accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit \n                        WHEN BAAccount.accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit \n                        END \n                        FROM [Balance] \n                        LEFT JOIN Account BAAccount ON [Balance].accountFID = BAAccount.accountID\n                        WHERE [Balance].accountFID = [%BankAccount%].accountFID AND [Balance].fiscalYearFID = ? )+ [%BankAccount%].creditLine", new object[] {TzFieldParam.fiscalYearFID})]
		bankAccount_Disposable,
		/// <summary>
		/// Same text as bankAccount_Disposable followed by the bankAccount_PaymentRun term, so the
		/// result is the disposable amount plus the signed sum of unconfirmed payment-run payments;
		/// a change to either of those two expressions has to be repeated here. It still takes a
		/// single fiscal year parameter, because the payment-run part has no ?. Example: disposable
		/// 2400 and a payment-run sum of -700 give 1700.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN BAAccount.accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + BAAccount.startingBalance \n                    WHEN BAAccount.accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + BAAccount.startingBalance\n                    WHEN BAAccount.accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit \n                    WHEN BAAccount.accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit \n                    END \n                    FROM [Balance] \n                    LEFT JOIN Account BAAccount ON [Balance].accountFID = BAAccount.accountID\n                    WHERE [Balance].accountFID = [%BankAccount%].accountFID AND [Balance].fiscalYearFID = ? ) + [%BankAccount%].creditLine +\n                    IsNull((SELECT SUM((5-2*personRoleFID)*amount)--(receivables - payables)\n                                        FROM Payment BAPayment\n                                        LEFT JOIN [Transaction] BATran on BATran.transactionID = BAPayment.paymentID\n                                        LEFT JOIN PaymentRun BAPaymentRun on BAPaymentRun.paymentRunID = BAPayment.paymentID\n                                        WHERE BAPayment.paymentTransactionTypeFID = 3 AND BATran.isConfirmed = 0 AND BATran.isDeleted = 0 \n                                        AND BAPaymentRun.bankAccountFID = [%BankAccount%].bankAccountID),0)", new object[] { TzFieldParam.fiscalYearFID })]
		bankAccount_Available,
		/// <summary>
		/// Reads publicSettings from the first BankAccount row whose bankConnectionSettingsFID
		/// equals this row's bankConnectionSettingsID; TOP 1 without ORDER BY leaves the choice
		/// among several matches to the server. Returns an empty string when no row matches.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1 publicSettings FROM [BankAccount] WHERE [BankAccount].bankConnectionSettingsFID = [%BankAccount%].bankConnectionSettingsID), '')")]
		bankConnectionPublicSettings = 4,
		/// <summary>
		/// Bit that is 0 for an inactive account before any other test runs, because CASE stops at
		/// the first true WHEN. Otherwise it is 1 when iban or altIban matches one of the LIKE
		/// patterns (fixed prefix, two digits, fixed digits) or the linked Bank row carries the
		/// code tested in the EXISTS, and 0 when none of these tests is true.
		/// </summary>
		[TzSQLQuery("CAST( (CASE   WHEN [%BankAccount%].isInactive = 1 THEN 0 \r\n\t\t\t                        WHEN [%BankAccount%].iban LIKE 'CH[0-9][0-9]04835%'  THEN 1 \r\n\t\t\t\t                    WHEN [%BankAccount%].altIban LIKE 'CH[0-9][0-9]31000%' THEN 1 \r\n\t\t\t\t                    WHEN EXISTS(SELECT * FROM Bank AS WARN_BANK WHERE  WARN_BANK.bankID = [%BankAccount%].bankFID AND WARN_BANK.code = '4835' ) THEN 1\r\n\t\t\t\t                    ELSE 0 END) as bit)")]
		bankAccountHasWarning = 5,
		/// <summary>
		/// Label chosen by accTypeID 1 to 4 from the #n# tokens, else the row's name. The same four
		/// accTypeFID values select the balance formulas used by accountBalance and the bank
		/// account members.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%AccountType%].accTypeID = 1 THEN #531800# WHEN [%AccountType%].accTypeID = 2 THEN #531801# WHEN [%AccountType%].accTypeID = 3 THEN #531802# WHEN [%AccountType%].accTypeID = 4 THEN #531803# END) , [%AccountType%].name)")]
		accountTypeName = 6,
		/// <summary>
		/// Same pattern for payTypeID 1 to 10, one token per ID; IDs outside that range show the
		/// stored name.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%PayType%].payTypeID = 1 THEN #532950# WHEN [%PayType%].payTypeID = 2 THEN #532951# WHEN [%PayType%].payTypeID = 3 THEN #532952# WHEN [%PayType%].payTypeID = 4 THEN #532953# WHEN [%PayType%].payTypeID = 5 THEN #532954# WHEN [%PayType%].payTypeID = 6 THEN #532955# WHEN [%PayType%].payTypeID = 7 THEN #532956# WHEN [%PayType%].payTypeID = 8 THEN #532957# WHEN [%PayType%].payTypeID = 9 THEN #532958# WHEN [%PayType%].payTypeID = 10 THEN #532959# END), [%PayType%].name)")]
		payTypeName = 7,
		/// <summary>
		/// Three-way label on xmlBackupState: 0 and 1 have their own tokens, and every other value,
		/// NULL included, takes the ELSE token.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Client%].xmlBackupState WHEN 0 THEN #3441# WHEN 1 THEN #3442# ELSE #3443# END),'')")]
		clientXMLBackupState = 8,
		/// <summary>
		/// Label by userGroupID 1 to 3, else the group's stored description.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%UserGroup%].userGroupID = 1 THEN #534200# WHEN [%UserGroup%].userGroupID = 2 THEN #534201# WHEN [%UserGroup%].userGroupID = 3 THEN #534202# END) , [%UserGroup%].description)")]
		userGroupDescription = 9,
		/// <summary>
		/// Label by the pay type's personRoleFID: 1, 2 and 3 each map to a token, and any other
		/// value, NULL included, gives an empty string rather than a stored name.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%PayType%].personRoleFID = 1 THEN #531804# WHEN [%PayType%].personRoleFID = 2 THEN #531806# WHEN [%PayType%].personRoleFID = 3 THEN #531805# END), '')")]
		payTypeUsedIn = 10,
		/// <summary>
		/// Label by liquidityGroupTypeID 1 to 4, else the stored name.
		/// </summary>
		[TzSQLQuery("IsNull((CASE WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 1 THEN #532900# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 2 THEN #532901# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 3 THEN #532902# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 4 THEN #532903# END) , [%LiquidityGroupType%].name)")]
		liquidityGroupTypeName = 11,
		/// <summary>
		/// Balance of the current Account row for the fiscal year in ?, using the per-accTypeFID
		/// formulas of bankAccount_Disposable but read from this row and without creditLine. Type 3
		/// example: credit 900 and debit 250 give 650, since startingBalance is not added for types
		/// 3 and 4. NULL when the year's Balance row is missing or accTypeFID is not 1 to 4.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Account%].accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + [%Account%].startingBalance WHEN [%Account%].accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + [%Account%].startingBalance WHEN [%Account%].accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit WHEN [%Account%].accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit END FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", new object[] { TzFieldParam.fiscalYearFID })]
		accountBalance = 12,
		/// <summary>
		/// FC variant of accountBalance: amounts and startingBalance come from the FC columns,
		/// while type 2 still adds the same resultCFCreditAmount and resultCFDebitAmount columns as
		/// the non-FC formula.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Account%].accTypeFID = 1 THEN [Balance].amountDebitFC - [Balance].amountCreditFC + [%Account%].startingBalanceFC WHEN [%Account%].accTypeFID = 2 THEN ([Balance].amountCreditFC + [Balance].resultCFCreditAmount)  - ([Balance].amountDebitFC + [Balance].resultCFDebitAmount) + [%Account%].startingBalanceFC WHEN [%Account%].accTypeFID = 3 THEN [Balance].amountCreditFC - [Balance].amountDebitFC WHEN [%Account%].accTypeFID = 4 THEN [Balance].amountDebitFC - [Balance].amountCreditFC END FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", new object[] { TzFieldParam.fiscalYearFID })]
		accountBalanceFC,
		/// <summary>
		/// Raw amountDebit of the account's Balance row for the fiscal year in ?; NULL when that
		/// row is missing. As a scalar subquery it expects at most one Balance row per account and
		/// year, otherwise SQL Server raises an error.
		/// </summary>
		[TzSQLQuery("(SELECT [Balance].amountDebit FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", new object[] { TzFieldParam.fiscalYearFID })]
		accountDebitAmount,
		/// <summary>
		/// 1 when any PayMethod row points at this account through accountFID, otherwise 0.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT [PayMethod].accountFID FROM [PayMethod]  WHERE [PayMethod].accountFID = [%Account%].accountID) THEN 1 ELSE 0 END) AS bit)")]
		isPaymentAccount,
		/// <summary>
		/// Counterpart of accountDebitAmount reading amountCredit, with the same one-row
		/// expectation.
		/// </summary>
		[TzSQLQuery("(SELECT [Balance].amountCredit FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", new object[] { TzFieldParam.fiscalYearFID })]
		accountCreditAmount,
		/// <summary>
		/// Type of the account that the chart tree item refers to, or -1 when accountFID matches no
		/// Account row.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [Account].accTypeFID FROM [Account] WHERE [Account].accountID = [%CoaTreeView%].accountFID), -1)")]
		accTypeFID,
		/// <summary>
		/// Currency of that account, with the same -1 default.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [Account].currencyFID FROM [Account] WHERE [Account].accountID = [%CoaTreeView%].accountFID), -1)")]
		currencyFID,
		/// <summary>
		/// Bit that can be 1 only for type-1 tree items: it is 1 when the same chart (coaFID) also
		/// holds a type-4 item for the same account; items of any other type give 0.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN [%COATreeView%].type = 1 THEN (CASE WHEN EXISTS(SELECT [CTV].coaTreeViewID FROM [COATreeView] [CTV] WHERE [CTV].accountFID = [%COATreeView%].accountFID AND [CTV].type = 4 AND [CTV].coaFID = [%COATreeView%].coaFID) THEN 1 ELSE 0 END) ELSE 0 END) AS bit)")]
		coaItemHasMirror,
		/// <summary>
		/// Number of COATreeViewState rows for this tree item within the coaView passed as ?. The
		/// LEFT JOIN is filtered on the joined item's ID, so states without a tree item are not
		/// counted; 0 when none match.
		/// </summary>
		[TzSQLQuery("(SELECT count(*) FROM [COATreeViewState] [CTVS] LEFT JOIN [COATreeView] [CTV] ON [CTVS].coaTreeViewFID = [CTV].coaTreeViewID WHERE [CTV].coaTreeViewID = [%COATreeView%].coaTreeViewID AND [CTVS].coaViewFID = ?)", new object[] { TzFieldParam.coaViewFID })]
		countCoaTreeViewStatesByAccArea,
		/// <summary>
		/// Sum of BudgetPeriod amounts for the item's account in the default budget (defBudgetFID)
		/// of the fiscal year in ?. If that year has no default budget the inner subquery is NULL,
		/// no row compares equal, and IsNull returns 0.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT SUM([BP].amount) \n\t\t\t FROM BudgetPeriod [BP]\n\t\t\t WHERE [BP].accountFID = [%COATreeView%].accountFID AND [BP].budgetFID = (SELECT BFY.defBudgetFID FROM FiscalYear BFY WHERE BFY.fiscalYearID = ?)), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		coaTreeViewDefBudget,
		/// <summary>
		/// accAreaFID of the tree item named by groupID, or -1 when no such item exists.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [CTV].accAreaFID FROM [COATreeView] [CTV] WHERE [CTV].coaTreeViewID = [%CoaTreeView%].groupID), -1)")]
		groupAccAreaFID,
		/// <summary>
		/// Same lookup through parentID, with the same -1 default.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [CTV].accAreaFID FROM [COATreeView] [CTV] WHERE [CTV].coaTreeViewID = [%CoaTreeView%].parentID), -1)")]
		parentAccAreaFID,
		/// <summary>
		/// 1 when this fiscal year's dateFrom equals the earliest dateFrom among the same client's
		/// years; two years sharing that earliest date both give 1.
		/// </summary>
		[TzSQLQuery("CAST ((CASE WHEN [%FiscalYear%].dateFrom = (SELECT MIN([FY].dateFrom) FROM [FiscalYear] [FY] WHERE [FY].clientFID = [%FiscalYear%].clientFID) THEN 1 ELSE 0 END) AS bit)")]
		fyIsFirst,
		/// <summary>
		/// Default bank account of the account's client from IsDefault, or -1 when the client has
		/// no IsDefault row or its defBankAccountFID is NULL.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defBankAccountFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%BankAccount%].clientFID), -1)")]
		defBankAccountFID,
		/// <summary>
		/// COUNT of IsDefault rows naming this bank account, cast to bit: SQL Server turns any
		/// nonzero count into 1, so three matching clients still give 1 and none gives 0. Unlike
		/// defBankAccountFID, the count is not limited to the account's own client.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defBankAccountFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defBankAccountFID = [%BankAccount%].bankAccountID) AS bit)")]
		isDefaultBankAccount,
		/// <summary>
		/// Not a bit: adds the number of Debtor rows and Creditor rows of the same party that use
		/// this pay method, so a method set on one debtor and one creditor gives 2, and an unused
		/// method gives 0.
		/// </summary>
		[TzSQLQuery("(Select COUNT(*) FROM [Debtor] [Deb] WHERE [Deb].payMethodFID = [%PayMethod%].payMethodID AND [Deb].partyFID = [%PayMethod%].partyFID) + (Select COUNT(*) FROM [Creditor] [Cre] WHERE [Cre].payMethodFID = [%PayMethod%].payMethodID AND [Cre].partyFID = [%PayMethod%].partyFID)")]
		isDefaultPayMethod,
		/// <summary>
		/// Default country of the row's client, -1 when missing.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defCountryFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Country%].clientFID), -1)")]
		defCountryFID,
		/// <summary>
		/// Bit from the count of IsDefault rows naming this country, with the same nonzero-to-1
		/// cast as isDefaultBankAccount.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defCountryFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCountryFID = [%Country%].countryID) AS bit)")]
		isDefaultCountry,
		/// <summary>
		/// Default currency of the row's client, -1 when missing.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defCurrencyFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Currency%].clientFID), -1)")]
		defCurrencyFID,
		/// <summary>
		/// Bit from the count of IsDefault rows naming this currency.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defCurrencyFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCurrencyFID = [%Currency%].currencyID) as bit)")]
		isDefaultCurrency,
		/// <summary>
		/// 1 when a Posting exists on an account in this currency. TOP 1 without ORDER BY picks one
		/// Account with the currency, and postings are tested against that account alone; if no
		/// account has the currency the subquery is NULL and EXISTS finds nothing.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [PST].accountFID FROM [Posting] [PST] WHERE [PST].accountFID = (SELECT TOP 1 [Acc].accountID FROM [Account] [Acc] WHERE [Acc].currencyFID = [%Currency%].currencyID)) THEN 1 ELSE 0 END) as bit)")]
		isUsedCurrency,
		/// <summary>
		/// 1 when at least one Account uses this currency, whether or not it has postings.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [Acc].accountID FROM [Account] [Acc] WHERE [Acc].currencyFID = [%Currency%].currencyID) THEN 1 ELSE 0 END) as bit)")]
		isUsedCurrencyInAccount,
		/// <summary>
		/// Gives 0 in one case only: the VAT code is in no VATGroupDetail whose VatPeriodGroup has
		/// the vatPeriodFID passed as ?, and it is used by a Posting of a non-deleted Transaction.
		/// Every other combination gives 1, for example a code listed in the period's group, or a
		/// code never posted.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN NOT EXISTS(SELECT [VATGrp].vatFID FROM [VATGroupDetail] [VATGrp] \n\t\t\t\t\t\t  LEFT JOIN [VatPeriodGroup] [VATGrpPrd] ON [VATGrpPrd].vatPeriodGroupID = [VATGrp].vatPeriodGroupFID \n\t\t\t\t\t\tWHERE ([VATGrp].vatFID =[%VAT%].vatID AND [VATGrpPrd].vatPeriodFID = ?)) \n\t\t\t\t  AND EXISTS((SELECT [VATPst].vatFID \n\t\t\t\t\t\t\tFROM [Posting] [VATPst] \n\t\t\t\t\t\t\tLEFT JOIN [Transaction] [VatTrn] ON [VATPst].transactionFID = [VatTrn].transactionID\n\t\t\t\t\t\t\tWHERE [VATPst].vatFID = [%VAT%].vatID AND [VatTrn].isDeleted = 0)) THEN 0 ELSE 1 END) as bit)", new object[] { TzFieldParam.vatPeriodFID })]
		isUsedVAT,
		/// <summary>
		/// rate of the VATRate row for this VAT code whose VATPeriod has the latest dateFrom; NULL
		/// when the code has no rates. The next three members repeat this selection for other
		/// columns, so a change to the ordering belongs in all four.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1 rate FROM [VATRate] [VATRate_rate] \n\t\t               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_rate].vatPeriodFID\n\t\t               WHERE [VATRate_rate].vatFID = [%VAT%].vatID\n\t\t               ORDER BY dateFrom DESC)")]
		lastVATRate,
		/// <summary>
		/// Same latest-period selection returning quote.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1 quote FROM [VATRate] [VATRate_quote] \n\t\t               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_quote].vatPeriodFID\n\t\t               WHERE [VATRate_quote].vatFID = [%VAT%].vatID\n\t\t               ORDER BY dateFrom DESC)")]
		lastVATQuote,
		/// <summary>
		/// Same latest-period selection returning accountFID.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1 accountFID FROM [VATRate] [VATRate_accountFID] \n\t\t               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_accountFID].vatPeriodFID\n\t\t               WHERE [VATRate_accountFID].vatFID = [%VAT%].vatID\n\t\t               ORDER BY dateFrom DESC)")]
		lastVATaccountFID,
		/// <summary>
		/// Same latest-period selection returning isInputTax.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1 isInputTax FROM [VATRate] [VATRate_isInputTax] \n\t\t               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_isInputTax].vatPeriodFID\n\t\t               WHERE [VATRate_isInputTax].vatFID = [%VAT%].vatID\n\t\t               ORDER BY dateFrom DESC)")]
		lastVATisInputTax,
		/// <summary>
		/// Default language of the row's client, -1 when missing.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defLanguageFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Language%].clientFID), -1)")]
		defLanguageFID,
		/// <summary>
		/// Bit from the count of IsDefault rows naming this language.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defLanguageFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defLanguageFID = [%Language%].languageID) as bit)")]
		isDefaultLanguage,
		/// <summary>
		/// Client's default debtor payment term, -1 when missing; the creditor pair below follows
		/// the same scheme on its own IsDefault column.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defDebtorPaymentTermFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%PayTerm%].clientFID), -1)")]
		defDebtorPayTermFID,
		/// <summary>
		/// Bit: whether any IsDefault row uses this term as debtor default.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defDebtorPaymentTermFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defDebtorPaymentTermFID = [%PayTerm%].payTermID) as bit)")]
		isDebtorDefaultPayTerm,
		/// <summary>
		/// Client's default creditor payment term, -1 when missing.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [IsDef].defCreditorPaymentTermFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%PayTerm%].clientFID), -1)")]
		defCreditorPayTermFID,
		/// <summary>
		/// Bit: whether any IsDefault row uses this term as creditor default.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defCreditorPaymentTermFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCreditorPaymentTermFID = [%PayTerm%].payTermID) as bit)")]
		isCreditorDefaultPayTerm,
		/// <summary>
		/// Bit: this pay type is the default debit payment type of the client passed as ?; the
		/// client comes from the parameter rather than from the pay type row.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defDebitPaymentTypeFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defDebitPaymentTypeFID = [%PayType%].payTypeID AND [IsDef].clientFID = ?) as bit)", new object[] { TzFieldParam.clientFID })]
		isDefaultDebitPaymentTypeFID,
		/// <summary>
		/// Credit counterpart of isDefaultDebitPaymentTypeFID, with the same client parameter.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([IsDef].defCreditPaymentTypeFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCreditPaymentTypeFID = [%PayType%].payTypeID AND [IsDef].clientFID = ?) as bit)", new object[] { TzFieldParam.clientFID })]
		isDefaultCreditPaymentTypeFID,
		/// <summary>
		/// Fixed list with no table lookup: payTypeId 1, 2, 3, 4 and 7 give 1 and any other ID
		/// gives 0. The column carries no row token, so it is resolved against the tables of the
		/// surrounding query.
		/// </summary>
		[TzSQLQuery("(CASE payTypeId WHEN 1 THEN 1\r\n\t\t\t\t\t\t  WHEN 2 THEN 1 \r\n\t\t\t\t\t\t  WHEN 3 THEN 1 \r\n\t\t\t\t\t\t  WHEN 4 THEN 1 \r\n\t\t\t\t\t\t  WHEN 7 THEN 1 \r\n\t\t\t\t\t\t  ELSE 0 END)")]
		isObsoletePaymentTypeFID,
		/// <summary>
		/// Default document number range of the range's fiscal year, -1 when missing.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT [FY].defDocumentNumberFID FROM [FiscalYear] [FY] WHERE [FY].fiscalYearID = [%NumRange%].fiscalYearFID), -1)")]
		defDocumentNumberFID,
		/// <summary>
		/// Bit: whether any fiscal year uses this range as its default.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([FY].defDocumentNumberFID) FROM [FiscalYear] [FY] WHERE [FY].defDocumentNumberFID = [%NumRange%].numRangeID) as bit)")]
		isDefaultDocumentNumber,
		/// <summary>
		/// Last number of this range, derived from the next range of the same fiscal year: the
		/// smallest startNum above this one, minus 1. Ranges starting at 1, 1000 and 5000 stop at
		/// 999, 4999 and, for the last one, 2147483647, the largest int value. Two ranges with the
		/// same startNum both stop before the next higher start.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT TOP 1 [NR].startNum - 1 FROM [NumRange] [NR] WHERE [NR].fiscalYearFID = [%NumRange%].fiscalYearFID AND [NR].startNum > [%NumRange%].startNum ORDER BY [NR].startNum), 2147483647)")]
		numRangeStopNum,
		/// <summary>
		/// Bit: whether any fiscal year uses this budget as defBudgetFID.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT([FY].defBudgetFID) FROM [FiscalYear] [FY] WHERE [FY].defBudgetFID = [%Budget%].budgetID) as bit)")]
		isDefaultBudget,
		/// <summary>
		/// 1 when a CostCenterMethod names this cost center as its costCenterMasterFID.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [CCM].costCenterMethodID FROM [CostCenterMethod] [CCM] WHERE [CCM].costCenterMasterFID = [%CostCenter%].costCenterID) THEN 1 ELSE 0 END) as bit)")]
		costCenterIsMethod,
		/// <summary>
		/// 1 when a child cost center (parentFID pointing here) exists with isProject = 0; project
		/// children alone leave it 0.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [CC1].costCenterID FROM [CostCenter] [CC1] WHERE [CC1].parentFID = [%CostCenter%].costCenterID AND [CC1].isProject = 0) THEN 1 ELSE 0 END) as bit)")]
		costCenterIsParent,
		/// <summary>
		/// amount times isDebit: with isDebit 1 a posting of 250 gives 250, with 0 it gives 0.
		/// </summary>
		[TzSQLQuery("[%Posting%].amount*[%Posting%].isDebit")]
		recurrentDebitAmount,
		/// <summary>
		/// Mirror of recurrentDebitAmount with the factor 1 - isDebit, so only credit postings keep
		/// their amount.
		/// </summary>
		[TzSQLQuery("[%Posting%].amount*(1 - [%Posting%].isDebit)")]
		recurrentCreditAmount,
		/// <summary>
		/// Debit side relative to the account passed as ?: a posting on that account contributes
		/// amount, a posting on any other account contributes vatAmount, both times isDebit. With
		/// account 10 given, a debit posting on account 20 with amount 100 and vatAmount 8 yields
		/// 8.
		/// </summary>
		[TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].amount*[%Posting%].isDebit ELSE [%Posting%].vatAmount*[%Posting%].isDebit END", new object[] { TzFieldParam.accountFID })]
		debitAmount,
		/// <summary>
		/// Credit side of the same rule, using 1 - isDebit.
		/// </summary>
		[TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].amount*(1 - [%Posting%].isDebit) ELSE [%Posting%].vatAmount*(1 - [%Posting%].isDebit) END", new object[] { TzFieldParam.accountFID })]
		creditAmount,
		/// <summary>
		/// debitAmount rule applied to fcAmount and vatFcAmount.
		/// </summary>
		[TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].fcAmount*[%Posting%].isDebit ELSE  [%Posting%].vatFcAmount*[%Posting%].isDebit END", new object[] { TzFieldParam.accountFID })]
		debitFcAmount,
		/// <summary>
		/// creditAmount rule applied to fcAmount and vatFcAmount.
		/// </summary>
		[TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].fcAmount*(1 - [%Posting%].isDebit) ELSE  [%Posting%].vatFcAmount*(1 - [%Posting%].isDebit) END", new object[] { TzFieldParam.accountFID })]
		creditFcAmount,
		/// <summary>
		/// Gross amount for debit postings, 0 for credit ones. A vatPercent of 100 keeps amount
		/// alone; any other percent adds vatAmount, so amount 100 with vatAmount 8 gives 108.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].isDebit = 1 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END) ELSE 0 END)")]
		debitGrossAmount,
		/// <summary>
		/// Credit counterpart, nonzero only when isDebit = 0.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].isDebit = 0 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END) ELSE 0 END)")]
		creditGrossAmount,
		/// <summary>
		/// FC debit gross amount, built from fcAmount and vatFcAmount by the same vatPercent rule.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].isDebit = 1 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END) ELSE 0 END)")]
		debitGrossFcAmount,
		/// <summary>
		/// FC credit gross amount by the same rule.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].isDebit = 0 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END) ELSE 0 END)")]
		creditGrossFcAmount,
		/// <summary>
		/// Gross amount regardless of side, same vatPercent rule.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END)")]
		grossAmount,
		/// <summary>
		/// FC gross amount regardless of side.
		/// </summary>
		[TzSQLQuery("(SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END)")]
		grossFcAmount,
		/// <summary>
		/// Amount shown for debit postings: vatPercent 100, or isInclusive other than 1, keeps
		/// amount; isInclusive = 1 adds vatAmount; credit postings give 0. Amount 100 with
		/// vatAmount 8 shows 108 when inclusive and 100 when not.
		/// </summary>
		[TzSQLQuery("(CASE WHEN [Posting].isDebit = 1\r\n\t                  THEN (CASE WHEN [Posting].vatPercent = 100 \r\n\t\t\t\t                 THEN [Posting].amount \r\n\t\t\t\t                 ELSE  (CASE WHEN [Posting].isInclusive = 1\r\n\t\t\t\t\t\t\t                THEN [Posting].amount + [Posting].vatAmount\r\n\t\t\t\t\t\t\t                ELSE [Posting].amount END) \r\n\t\t\t\t                 END) \r\n\t                  ELSE 0 END)")]
		debitDisplayAmount,
		/// <summary>
		/// Credit counterpart of debitDisplayAmount, nonzero only when isDebit = 0.
		/// </summary>
		[TzSQLQuery("(CASE WHEN [Posting].isDebit = 0\r\n\t                  THEN (CASE WHEN [Posting].vatPercent = 100 \r\n\t\t\t\t                 THEN [Posting].amount \r\n\t\t\t\t                 ELSE  (CASE WHEN [Posting].isInclusive = 1\r\n\t\t\t\t\t\t\t                THEN [Posting].amount + [Posting].vatAmount\r\n\t\t\t\t\t\t\t                ELSE [Posting].amount END) \r\n\t\t\t\t                 END) \r\n\t                  ELSE 0 END)")]
		creditDisplayAmount,
		/// <summary>
		/// FC debit display amount by the same isInclusive rule.
		/// </summary>
		[TzSQLQuery("(CASE WHEN [Posting].isDebit = 1\r\n\t                  THEN (CASE WHEN [Posting].vatPercent = 100 \r\n\t\t\t\t                 THEN [Posting].fcAmount \r\n\t\t\t\t                 ELSE  (CASE WHEN [Posting].isInclusive = 1\r\n\t\t\t\t\t\t\t                THEN [Posting].fcAmount + [Posting].vatFcAmount\r\n\t\t\t\t\t\t\t                ELSE [Posting].fcAmount END) \r\n\t\t\t\t                 END) \r\n\t                  ELSE 0 END)")]
		debitDisplayFcAmount,
		/// <summary>
		/// FC credit display amount by the same rule.
		/// </summary>
		[TzSQLQuery("(CASE WHEN [Posting].isDebit = 0\r\n\t                  THEN (CASE WHEN [Posting].vatPercent = 100 \r\n\t\t\t\t                 THEN [Posting].fcAmount \r\n\t\t\t\t                 ELSE  (CASE WHEN [Posting].isInclusive = 1\r\n\t\t\t\t\t\t\t                THEN [Posting].fcAmount + [Posting].vatFcAmount\r\n\t\t\t\t\t\t\t                ELSE [Posting].fcAmount END) \r\n\t\t\t\t                 END) \r\n\t                  ELSE 0 END)")]
		creditDisplayFcAmount,
		/// <summary>
		/// Latest modifyDate among transactions of the given type, user and fiscal year, the three
		/// ? bound in that order; NULL when there are none.
		/// </summary>
		[TzSQLQuery("(SELECT MAX([LastTrn].modifyDate) FROM [Transaction] [LastTrn] WHERE [LastTrn].transactionTypeFID = ? AND [LastTrn].userFID = ? AND [LastTrn].fiscalYearFID = ?)", new object[] { TzFieldParam.transactionType, TzFieldParam.userFID, TzFieldParam.fiscalYearFID })]
		lastTransbyType,
		/// <summary>
		/// 1 when any Debtor row belongs to this party.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Deb.debtorID FROM [Debtor] Deb WHERE Deb.partyFID = [%Party%].partyID) THEN 1 ELSE 0 END) as bit)")]
		partyIsHaveDebtor,
		/// <summary>
		/// partyNum as nvarchar; CAST without a length gives nvarchar(30) in SQL Server.
		/// </summary>
		[TzSQLQuery("CAST([%Party%].partyNum as nvarchar)")]
		partyNumString,
		/// <summary>
		/// 1 when any Creditor row belongs to this party.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Cre.creditorID FROM [Creditor] Cre WHERE Cre.partyFID = [%Party%].partyID) THEN 1 ELSE 0 END) as bit)")]
		partyIsHaveCreditor,
		/// <summary>
		/// 1 when the party has a Person with personRoleFID 1.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Per.personID FROM [Person] Per WHERE Per.partyFID = [%Party%].partyID AND Per.personRoleFID = 1) THEN 1 ELSE 0 END) as bit)")]
		partyIsHavePerson,
		/// <summary>
		/// 1 when the party has a PayMethod that passes both tests: it is joined to an active
		/// Debtor (method personRole 2 and payTypeFID other than 6) or an active Creditor
		/// (personRole 3) of the party, and its bank code or accountNum matches the values tested
		/// by bankAccountHasWarning. A method with no matching active debtor or creditor leaves
		/// both isInactiv checks NULL and is skipped.
		/// </summary>
		[TzSQLQuery("CAST( (CASE WHEN EXISTS(SELECT * FROM PayMethod AS WARN_PM \r\n\t\t\t\t\t\t    LEFT JOIN Bank  WARN_BANK_PM ON WARN_BANK_PM.bankID = WARN_PM.bankFID\r\n\t\t\t\t\t\t\tLEFT JOIN Debtor  WARN_DEBTOR  ON WARN_DEBTOR.partyFID = WARN_PM.partyFID AND WARN_PM.personRole = 2 AND WARN_PM.payTypeFID != 6\r\n\t\t\t\t\t\t\tLEFT JOIN Creditor  WARN_CREDITOR ON WARN_CREDITOR.partyFID = WARN_PM.partyFID AND WARN_PM.personRole = 3\r\n\t\t\t\t\t\t\tWHERE WARN_PM.partyFID = [%Party%].partyID AND ( WARN_DEBTOR.isInactiv = 0 OR  WARN_CREDITOR.isInactiv = 0 ) \r\n\t\t\t\t\t\t\t\t  AND (WARN_BANK_PM.code = '4835' OR  \r\n\t\t\t\t\t\t\t\t  WARN_PM.accountNum LIKE 'CH[0-9][0-9]04835%' OR WARN_PM.accountNum LIKE 'CH[0-9][0-9]31000%')) THEN 1\r\n\t\t\t\tELSE 0 END) as bit)")]
		partyHasWarning,
		/// <summary>
		/// Bit from the count of role-2 persons of the debtor's party; any nonzero count gives 1.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*) FROM [Person] [Per] WHERE [Per].partyFID = [%Debtor%].partyFID AND [Per].personRoleFID = 2) AS bit)")]
		debtorIsHavePerson,
		/// <summary>
		/// Same bit for role-3 persons of the creditor's party.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*) FROM [Person] [Per] WHERE [Per].partyFID = [%Creditor%].partyFID AND [Per].personRoleFID = 3) AS bit)")]
		creditorIsHavePerson,
		/// <summary>
		/// 1 when the person's partyFID names an existing Party.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*) FROM [Party] [CParty] WHERE [CParty].partyID = [%Person%].partyFID) AS bit)")]
		personIsHaveParty,
		/// <summary>
		/// 1 when a Debtor exists for the person's party.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*) FROM [Debtor] [CDebtor] WHERE [CDebtor].partyFID = [%Person%].partyFID) AS bit)")]
		personIsHaveDebtor,
		/// <summary>
		/// 1 when a Creditor exists for the person's party.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*) FROM [Creditor] [CCreditor] WHERE [CCreditor].partyFID = [%Person%].partyFID) AS bit)")]
		personIsHaveCreditor,
		/// <summary>
		/// Title of the party's role-1 person. Like the person fields after it, this is a scalar
		/// subquery: NULL when the party has no such person, and a SQL Server error when it has
		/// more than one.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[title] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personTitle,
		/// <summary>
		/// Same role-1 lookup returning firstName.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[firstName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personFirstName,
		/// <summary>
		/// Same lookup returning middleName.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[middleName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personMiddleName,
		/// <summary>
		/// Same lookup returning lastName.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[lastName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personLastName,
		/// <summary>
		/// Same lookup returning titleSuffix.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[titleSuffix] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personTitleSuffix,
		/// <summary>
		/// Same lookup returning jobTitle.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[jobTitle] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personJobTitle,
		/// <summary>
		/// Same lookup returning telephone.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[telephone] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personTelephone,
		/// <summary>
		/// Same lookup returning mobile.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[mobile] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personMobile,
		/// <summary>
		/// Same lookup returning email.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[email] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personEmail,
		/// <summary>
		/// Same lookup returning salutation.
		/// </summary>
		[TzSQLQuery("(SELECT [Per].[salutation] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]
		personSalutation,
		/// <summary>
		/// Plain integer, not a bit: 1 when an Invoice of the debtor's party carries personRoleFID
		/// 2.
		/// </summary>
		[TzSQLQuery("CASE WHEN EXISTS(SELECT [Inv].invoiceID FROM [Invoice] [Inv] WHERE [Inv].partyFID =  [%Debtor%].partyFID AND [Inv].personRoleFID =  2) THEN 1 ELSE 0 END")]
		isUsed_Debtor,
		/// <summary>
		/// Same test with personRoleFID 3 for the creditor's party.
		/// </summary>
		[TzSQLQuery("CASE WHEN EXISTS(SELECT [Inv].invoiceID FROM [Invoice] [Inv]WHERE [Inv].partyFID = [%Creditor%].partyFID AND [Inv].personRoleFID =  3) THEN 1 ELSE 0 END")]
		isUsed_Creditor,
		/// <summary>
		/// Open amount of the invoice from InvoiceBalance, summing debitAmount - creditAmount over
		/// the invoice client's fiscal years that start no later than the year in ?. With s =
		/// (3-personRoleFID)*2 - 1, which is +1 for role 2 and -1 for role 3, the expression (sum -
		/// total*(-s))*s reduces to total + s*sum. Role 2 with total 1000 and sum -300 gives 700;
		/// role 3 with total 1000 and sum 300 also gives 700. No balance rows leave the full
		/// totalAmount.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(debitAmount - creditAmount) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_ConfirmedBalance,
		/// <summary>
		/// FC variant: FC balance columns and totalAmountFC, with the same years and sign rule.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(debitAmountFC - creditAmountFC) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_ConfirmedBalanceFC,
		/// <summary>
		/// Adds the notConfirmed debit and credit columns to the confirmed ones before summing, so
		/// unconfirmed bookings also move the open amount; same years and sign rule as
		/// invoice_ConfirmedBalance.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(notConfirmedDebitAmount - notConfirmedCreditAmount + debitAmount - creditAmount) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE  clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_NotConfirmedBalance,
		/// <summary>
		/// FC variant of invoice_NotConfirmedBalance.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(notConfirmedDebitAmountFC - notConfirmedCreditAmountFC + debitAmountFC - creditAmountFC) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_NotConfirmedBalanceFC,
		/// <summary>
		/// Open amount from Posting rows: postings on the invoice from transactions other than the
		/// invoice's own, confirmed, not deleted and dated up to the date in ?. postingTypeFID 4,
		/// 5, 7 and 8 count as 0; others add amount signed +1 for debit and -1 for credit
		/// (isDebit*2-1). The result is total + s*sum as in invoice_ConfirmedBalance, and the outer
		/// IsNull turns a NULL total into 0.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.discountDate })]
		invoice_CustomBalance,
		/// <summary>
		/// FC variant on fcAmount and totalAmountFC; it has no outer IsNull, so a NULL
		/// totalAmountFC gives NULL.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM  [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0  AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.discountDate })]
		invoice_CustomBalanceFC,
		/// <summary>
		/// Same as invoice_CustomBalance, with postingTypeFID 1 counted as 0 as well.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 1  THEN 0 WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.discountDate })]
		invoice_CustomBalance_no_valuation,
		/// <summary>
		/// invoice_CustomBalance restricted to transactions with docDate between the two ? values,
		/// periodFrom first, both ends included.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.periodFrom, TzFieldParam.periodUntil })]
		invoice_PeriodBalance,
		/// <summary>
		/// FC variant of invoice_PeriodBalance.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.periodFrom, TzFieldParam.periodUntil })]
		invoice_PeriodBalanceFC,
		/// <summary>
		/// invoice_PeriodBalance with postingTypeFID 1 counted as 0 as well.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 1  THEN 0 WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.periodFrom, TzFieldParam.periodUntil })]
		invoice_PeriodBalance_no_valuation,
		/// <summary>
		/// Sums only postingTypeFID 4 and 5, the types picked by invoice_WriteOffAmount and
		/// invoice_DiscountAmount, from confirmed, non-deleted transactions of the fiscal year in
		/// ?, signed by debit/credit and then by s, without totalAmount. Role 3 with one credit
		/// posting of 50 gives (-50)*(-1) = 50.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN [Post].amount*  ([Post].isDebit * 2 -1) WHEN 5  THEN [Post].amount*  ([Post].isDebit * 2 -1) ELSE 0 END) FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].fiscalYearFID = ?) ),0) ) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_NotPaidAmount,
		/// <summary>
		/// Like invoice_CustomBalance, but the transaction only has to be non-deleted and dated up
		/// to the second ?, confirmed or not; postings of the transaction named by the first ? are
		/// left out. There is no outer IsNull.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND [Post].transactionFID != ? AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID  AND [Tran].isDeleted = 0 AND  [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.currentPaymentId, TzFieldParam.discountDate })]
		invoice_CustomNotConfirmedBalance,
		/// <summary>
		/// FC variant of invoice_CustomNotConfirmedBalance.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND [Post].transactionFID != ? AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0  AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.currentPaymentId, TzFieldParam.discountDate })]
		invoice_CustomNotConfirmedBalanceFC,
		/// <summary>
		/// Open amount from every non-deleted transaction dated up to the date in ?, confirmed or
		/// not, with the same type exclusions and sign rule; it differs from
		/// invoice_CustomNotConfirmedBalance only in not leaving out a given transaction.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.discountDate })]
		invoice_valuationBalance,
		/// <summary>
		/// FC variant of invoice_valuationBalance.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.discountDate })]
		invoice_valuationBalanceFC,
		/// <summary>
		/// Like invoice_ConfirmedBalance, but the set of fiscal years depends on the invoice date.
		/// With Y the year in ?, an invoice dated on or before Y's dateUntil counts the client's
		/// years starting on or before Y; an invoice dated after Y's end counts years starting
		/// after Y, and that branch has no clientFID filter. All four ? take the fiscal year, one
		/// per subquery in text order.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(debitAmount - creditAmount) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE (clientFID = [%Invoice%].clientFID AND  dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?) AND \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     [%Invoice%].invoiceDate <= (SELECT dateUntil \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?)) OR\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     (dateFrom > (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?) AND \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     [%Invoice%].invoiceDate > (SELECT dateUntil \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?)))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID })]
		invoice_AccruedBalance,
		/// <summary>
		/// FC variant on the FC columns and totalAmountFC, with the same split of fiscal years by
		/// invoice date.
		/// </summary>
		[TzSQLQuery("(IsNull((SELECT SUM(debitAmountFC - creditAmountFC) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = Invoice.invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE (dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?) AND \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     [%Invoice%].invoiceDate <= (SELECT dateUntil \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?)) OR\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     (dateFrom > (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?) AND \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                     [%Invoice%].invoiceDate > (SELECT dateUntil \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ?)))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", new object[] { TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID })]
		invoice_AccruedBalanceFC,
		/// <summary>
		/// Sum of payments booked before the invoice: same posting filters and signs as
		/// invoice_CustomBalance, but transactions must be dated no later than both the date in ?
		/// and the invoice date, and totalAmount is not added. Role 2 with one credit posting of
		/// 200 dated before the invoice gives -200.
		/// </summary>
		[TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ? AND [Tran].docDate <= [%Invoice%].invoiceDate) ),0)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.discountDate })]
		invoice_PrepayedBalance,
		/// <summary>
		/// FC variant of invoice_PrepayedBalance.
		/// </summary>
		[TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM  [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0  AND [Tran].docDate <= ? AND [Tran].docDate <= [%Invoice%].invoiceDate) ),0)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", new object[] { TzFieldParam.discountDate })]
		invoice_PrepayedBalanceFC,
		/// <summary>
		/// 0 only when both the invoice_ConfirmedBalance and invoice_ConfirmedBalanceFC expressions
		/// for the year in ? equal 0, else 1; both ? take that year. A NULL on either side makes
		/// its = 0 test unknown, so the result is 1.
		/// </summary>
		[TzSQLQuery("CAST ((CASE WHEN(IsNull((SELECT SUM(debitAmount - creditAmount) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE clientFID = [%Invoice%].clientFID AND  dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) = 0\n                                   AND (IsNull((SELECT SUM(debitAmountFC - creditAmountFC) \n\t                            FROM [InvoiceBalance] [InvBal]\n\t                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND \n\t\t                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                              FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t                             FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t                                 WHERE fiscalYearID = ? ))),0) - \n\t\t\t\t\t\t                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) = 0\n                                THEN 0 ELSE 1 END) AS bit)", new object[] { TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID })]
		invoice_isOpen,
		/// <summary>
		/// Sum of amount + vatAmount over postingTypeFID 5 postings on the invoice from other
		/// confirmed, non-deleted transactions in the client's fiscal years starting no later than
		/// the year in ?, signed by debit/credit and by s. Role 2 with one credit of 20 plus 1.6
		/// VAT gives -21.6; 0 when none.
		/// </summary>
		[TzSQLQuery("IsNull(((  SELECT SUM( ([Post].amount + [Post].vatAmount) *  ([Post].isDebit * 2 -1) )\n                                 FROM [Posting] [Post] \n                                 LEFT JOIN [Transaction] [Tran] ON [Tran].transactionID = [Post].transactionFID\n                                 WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND [Post].postingTypeFID = 5\n                                                   AND [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND \n                                                   [Tran].fiscalYearFID IN  (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                                     FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                                      WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t                          FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t                          WHERE fiscalYearID = ? ))) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_DiscountAmount,
		/// <summary>
		/// Same sum for postingTypeFID 4.
		/// </summary>
		[TzSQLQuery("IsNull(((  SELECT SUM( ([Post].amount + [Post].vatAmount) *  ([Post].isDebit * 2 -1) )\n                                 FROM [Posting] [Post] \n                                 LEFT JOIN [Transaction] [Tran] ON [Tran].transactionID = [Post].transactionFID\n                                 WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND [Post].postingTypeFID = 4\n                                                   AND [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND \n                                                   [Tran].fiscalYearFID IN  (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t                                     FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t                                      WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t                          FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t                          WHERE fiscalYearID = ? ))) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_WriteOffAmount,
		/// <summary>
		/// The highest reminderLevel among the invoice's ReminderDetail rows, or the invoice's own
		/// reminderLevel when there are none, because the aggregate still returns one row whose MAX
		/// is NULL. If the MIN maxReminderLevel of the party's debtors is nonzero and lower, that
		/// cap is returned; a negative totalAmount gives 0. Highest detail level 4 with cap 3 gives
		/// 3.
		/// </summary>
		[TzSQLQuery(" (SELECT CASE\n               WHEN [%Invoice%].totalAmount < 0 THEN 0 \n\t\t\t   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel \n\t\t\t   ELSE [InvRemLevel].remLevel END\n\t\tFROM\n\t\t\t\t(SELECT IsNull(MAX([RemDet].reminderLevel),[%Invoice%].reminderLevel) as remLevel, MIN([DebReminder].maxReminderLevel) as maxReminderLevel  \n\t             FROM [ReminderDetail] [RemDet] \n\t             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID \n\t\t\t\t LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [%Invoice%].partyFID\n\t             WHERE\t[RemDet].invoiceFID = [%Invoice%].invoiceID )AS [InvRemLevel]) ")]
		invoice_ReminderLevel,
		/// <summary>
		/// The invoice's reminderLevel plus the number of detail rows that were due in time, with
		/// the same cap and negative-total rule as invoice_ReminderLevel. A row counts when the
		/// previous lower-level reminder's valueDate (or the dueDate if none), plus the ReminderFee
		/// days for its level, is no later than the last minute of its own reminder's valueDate
		/// (valueDate plus 1439 minutes). Due on the 1st, 10 fee days and a reminder valued on the
		/// 11th: counted.
		/// </summary>
		[TzSQLQuery("(SELECT CASE\n                        WHEN [%Invoice%].totalAmount < 0 THEN 0 \n\t\t\t\t\t\tWHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel \n\t\t\t\t\t\tELSE [InvRemLevel].remLevel END\n\t\t\t\t\t  FROM\n\t\t\t\t\t    (SELECT COUNT(*) + [%Invoice%].reminderLevel as remLevel,MIN([DebReminder].maxReminderLevel) as maxReminderLevel  \n\t                    FROM [ReminderDetail] [RemDet] \n\t                    LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID \n\t\t\t\t\t\tLEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [%Invoice%].partyFID\n\t                    LEFT JOIN [ReminderFee] [RemFee] ON [RemFee].dayOrder = [Rem].reminderLevel AND [RemFee].clientFID = [Invoice].clientFID\t\t\n\t                    WHERE\t[RemDet].invoiceFID = [%Invoice%].invoiceID AND \n\t\t\t                DATEADD(d,[RemFee].days,IsNull((\n                                    SELECT Max(R.valueDate) \n\t\t                            FROM ReminderDetail RD \n\t\t                            LEFT JOIN Reminder R ON R.reminderID = RD.reminderFID\n\t\t                            WHERE R.reminderLevel < [Rem].reminderLevel AND RD.invoiceFID = [RemDet].invoiceFID ), [%Invoice%].dueDate))\n                                    <= DATEADD(minute, 60 * 24 - 1,[Rem].valueDate )) AS [InvRemLevel])")]
		invoice_ReminderLevel_calculated,
		/// <summary>
		/// Inverse of noReminders: 0 only when noReminders = 1, so a NULL flag gives 1.
		/// </summary>
		[TzSQLQuery("CASE WHEN [%Invoice%].noReminders = 1 THEN CAST(0 AS bit) ELSE CAST(1 AS bit) END")]
		invoice_reminder,
		/// <summary>
		/// discount of the pay term tier with the smallest withinDays still at or above the days
		/// from invoiceDate to the date in ?. Tiers of 10 and 30 days with a gap of 15 days select
		/// the 30-day tier; a gap beyond every tier yields NULL and IsNull gives 0. Two tiers with
		/// the same withinDays make the scalar subquery return two rows, which SQL Server rejects.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT [PTD1].discount FROM [PayTermDetail] [PTD1] WHERE [PTD1].payTermFID = [%Invoice%].payTermFID AND [PTD1].withinDays = (  SELECT Min([PayDet1].withinDays)  FROM [PayTermDetail] [PayDet1] WHERE [PayDet1].payTermFID = [%Invoice%].payTermFID  AND DateDiff(d, [%Invoice%].invoiceDate, ?) <= [PayDet1].withinDays )),0)", new object[] { TzFieldParam.discountDate })]
		invoice_DiscountPrecent,
		/// <summary>
		/// Ledger account of the bank account behind the invoice's PayMethod, or -1 when the
		/// method, its bank account or that account's link is missing.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT [BA].accountFID FROM [BankAccount] [BA] WHERE [BA].bankAccountID = (SELECT [PM].bankAccountFID FROM [PayMethod] [PM] WHERE [PM].payMethodID = [%Invoice%].payMethodFID)), -1)")]
		invoice_PaymentAccount,
		/// <summary>
		/// docDate of the InvoiceBalance transaction with the highest docNum among the client's
		/// fiscal years up to the one in ?; NULL when none.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1  T.docDate \n\t\t\t\t\t FROM InvoiceBalance InvBal \n\t\t\t\t\t LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID \n\t\t\t\t\t WHERE InvBal.invoiceFID = [%Invoice%].invoiceID \n\t\t\t\t\t\tAND InvBal.fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t\t\t\t  FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t WHERE fiscalYearID = ? ))\n\t\t\t\t\t ORDER BY docNum DESC )", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_inPaymentDate,
		/// <summary>
		/// Latest docDate of a non-deleted transaction posting to the invoice, other than the
		/// invoice's own, up to the date in ?; when none exists the result is '99991231', later
		/// than any ordinary date.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT MAX(PaymentTransaction.docDate) \n\t\t   FROM Posting PaymentPosting\n\t\t   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID\n\t\t   WHERE PaymentTransaction.isDeleted = 0 AND PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID),'99991231')", new object[] { TzFieldParam.discountDate })]
		invoice_inPaymentCustomDate,
		/// <summary>
		/// Same query returning NULL instead of a default.
		/// </summary>
		[TzSQLQuery("(SELECT MAX(PaymentTransaction.docDate) \n\t\t   FROM Posting PaymentPosting\n\t\t   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID\n\t\t   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID)", new object[] { TzFieldParam.discountDate })]
		invoice_inPaymentCustomDateNull,
		/// <summary>
		/// Same query bounded by periodUntil, with 0 as the default.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT MAX(PaymentTransaction.docDate) \n\t\t   FROM Posting PaymentPosting\n\t\t   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID\n\t\t   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID),0)", new object[] { TzFieldParam.periodUntil })]
		invoice_inPaymentPeriodCustomDate,
		/// <summary>
		/// Latest docDate of any non-deleted transaction among the invoice's InvoiceBalance rows,
		/// with no filter on fiscal year; 0 when none.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT MAX ( T.docDate )\n\t\t\t\t\t FROM InvoiceBalance InvBal \n\t\t\t\t\t LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID\n\t\t\t\t\t WHERE InvBal.invoiceFID = [%Invoice%].invoiceID  AND T.isDeleted = 0), 0)")]
		invoice_MaxPaymentDate,
		/// <summary>
		/// ID of the most recent (by docDate) non-deleted transaction of transactionTypeFID 4
		/// posting to the invoice from outside its own transaction, in fiscal years whose ID is at
		/// most the one in ?; the year test compares ID values, not dates. NULL when none.
		/// </summary>
		[TzSQLQuery("SELECT TOP  1 PaymentTransaction.transactionID \n\t\t   FROM Posting PaymentPosting\n\t\t   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID\n\t\t   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.fiscalYearFID <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID AND PaymentTransaction.transactionTypeFID = 4 \n           ORDER BY docDate DESC", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_inPaymentID,
		/// <summary>
		/// docNum of the highest-numbered non-deleted transaction among the invoice's
		/// InvoiceBalance rows in the client's fiscal years up to the one in ?, or 0.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  T.docNum \n\t\t\t\t\t FROM InvoiceBalance InvBal \n\t\t\t\t\t LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID \n\t\t\t\t\t WHERE InvBal.invoiceFID = [%Invoice%].invoiceID  AND T.isDeleted = 0\n\t\t\t\t\t\tAND InvBal.fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t\t\t\t  FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t WHERE fiscalYearID = ? ))\n\t\t\t\t\t ORDER BY T.docNum DESC), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_inPaymentNum,
		/// <summary>
		/// Same text as invoice_inPaymentNum, so both yield the same number.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  T.docNum \n\t\t\t\t\t FROM InvoiceBalance InvBal \n\t\t\t\t\t LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID \n\t\t\t\t\t WHERE InvBal.invoiceFID = [%Invoice%].invoiceID AND T.isDeleted = 0\n\t\t\t\t\t\tAND InvBal.fiscalYearFID IN (SELECT fiscalYearID \n\t\t\t\t\t\t\t\t\t\t\t\t\t  FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t FROM FiscalYear \n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t WHERE fiscalYearID = ? ))\n\t\t\t\t\t ORDER BY T.docNum DESC), 0)", new object[] { TzFieldParam.fiscalYearFID })]
		invoice_inPaymentRunNum,
		/// <summary>
		/// Shortest withinDays of the invoice's pay term; NULL when the term has no details.
		/// </summary>
		[TzSQLQuery("(SELECT MIN([PTD].withinDays) FROM [PayTermDetail] [PTD] WHERE [PTD].payTermFID = [%Invoice%].payTermFID)")]
		invoice_WithinDays,
		/// <summary>
		/// Longest withinDays of the pay term, 0 when none.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT MAX([PTD].withinDays) FROM [PayTermDetail] [PTD] WHERE [PTD].payTermFID = [%Invoice%].payTermFID),0)")]
		invoice_MaxWithinDays,
		/// <summary>
		/// 1 when any posting on the invoice comes from another non-deleted transaction.
		/// </summary>
		[TzSQLQuery("CAST((SELECT (CASE WHEN EXISTS (SELECT [Post].postingID FROM [Posting] [Post] LEFT JOIN [Transaction] ON transactionID = transactionFID WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Transaction].isDeleted = 0) THEN 1 ELSE 0 END )) as bit)")]
		invoice_IsUsedInPayments,
		/// <summary>
		/// Same test limited to transactions of transactionTypeFID 4.
		/// </summary>
		[TzSQLQuery("CAST((SELECT (CASE WHEN EXISTS (SELECT [Post].postingID FROM [Posting] [Post] LEFT JOIN [Transaction] ON transactionID = transactionFID WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Transaction].isDeleted = 0 AND [Transaction].transactionTypeFID = 4 ) THEN 1 ELSE 0 END )) as bit)")]
		invoice_IsUsedInPayments_NoValuation,
		/// <summary>
		/// 1 when a posting on the invoice comes from a non-deleted transaction that is also a
		/// Payment of paymentTransactionTypeFID 3, the type bankAccount_PaymentRun sums; returned
		/// as an int, not cast to bit.
		/// </summary>
		[TzSQLQuery("(SELECT (CASE WHEN EXISTS \n                                (SELECT [Post].postingID \n\t\t\t                    FROM [Posting] [Post]\n\t\t\t                    INNER JOIN [Payment]\t[Paym] ON [Paym].paymentID = [Post].[transactionFID] AND [Paym].[paymentTransactionTypeFID]=3\n                                INNER JOIN [Transaction] [Trn] ON [Trn].transactionID = [Post].[transactionFID] \n\t\t\t                    WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Trn].IsDeleted = 0) \n                            THEN 1 \n                            ELSE 0 END ))")]
		invoice_IsUsedInPaymentRun,
		/// <summary>
		/// VAT code taken from the invoice's own postings (invoiceFID equal to transactionFID)
		/// whose vatFID is not -1: for personRoleFID 2 the posting with the lowest vatPercent, for
		/// any other role the highest. Falls back to the invoice's vatFID when no such posting
		/// exists. The next four members use the same selection.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Invoice%].personRoleFID\n\t\t\t\t WHEN 2 THEN\n\t\t\t\t\t  (SELECT TOP 1 vatFID \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent ASC) \n\t\t\t      ELSE\n\t\t\t       (SELECT TOP 1 vatFID \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent DESC) \n\t\t\t      END), [%Invoice%].vatFID)")]
		invoice_postingsVat_FID,
		/// <summary>
		/// vatPercent of that posting, -1 when none.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Invoice%].personRoleFID\n\t\t\t\t WHEN 2 THEN\n\t\t\t\t\t  (SELECT TOP 1 vatPercent\n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent ASC) \n\t\t\t      ELSE\n\t\t\t       (SELECT TOP 1 vatPercent \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent DESC) \n\t\t\t      END), -1)")]
		invoice_postingsVat_vatPercent,
		/// <summary>
		/// vatQuote of that posting, -1 when none.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Invoice%].personRoleFID\n\t\t\t\t WHEN 2 THEN\n\t\t\t\t\t  (SELECT TOP 1 vatQuote\n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent ASC) \n\t\t\t      ELSE\n\t\t\t       (SELECT TOP 1 vatQuote \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent DESC) \n\t\t\t      END), -1)")]
		invoice_postingsVat_vatQuote,
		/// <summary>
		/// vatAmount of that posting, 0 when none.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Invoice%].personRoleFID\n\t\t\t\t WHEN 2 THEN\n\t\t\t\t\t  (SELECT TOP 1 vatAmount\n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent ASC) \n\t\t\t      ELSE\n\t\t\t       (SELECT TOP 1 vatAmount \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent DESC) \n\t\t\t      END), 0)")]
		invoice_postingsVat_vatAmount,
		/// <summary>
		/// vatFcAmount of that posting, 0 when none.
		/// </summary>
		[TzSQLQuery("IsNull((CASE [%Invoice%].personRoleFID\n\t\t\t\t WHEN 2 THEN\n\t\t\t\t\t  (SELECT TOP 1 vatFcAmount\n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent ASC) \n\t\t\t      ELSE\n\t\t\t       (SELECT TOP 1 vatFcAmount \n\t\t\t\t\t   FROM Posting VATPosting\n\t\t\t\t\t   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1\n\t\t\t\t\t   ORDER BY vatPercent DESC) \n\t\t\t      END), 0)")]
		invoice_postingsVat_vatFcAmount,
		/// <summary>
		/// Int 1 when a RecurrentPosting refers to this invoice, else 0.
		/// </summary>
		[TzSQLQuery("(CASE WHEN EXISTS (SELECT recurrentPostingID FROM RecurrentPosting WHERE RecurrentPosting.invoiceFID = [%Invoice%].invoiceID) THEN 1 ELSE 0 END)")]
		invoice_hasAccrual,
		/// <summary>
		/// 1 when another non-deleted transaction posts to the invoice with fcAmount 0 but a
		/// nonzero amount.
		/// </summary>
		[TzSQLQuery("(CASE WHEN EXISTS (SELECT postingID FROM Posting P LEFT JOIN [Transaction] T ON P.transactionFID = T.transactionID WHERE P.invoiceFID = [%Invoice%].invoiceID AND P.transactionFID != [%Invoice%].invoiceID AND T.isDeleted = 0 AND P.fcAmount = 0 AND P.amount != 0) THEN 1 ELSE 0 END)")]
		invoice_hasValuation,
		/// <summary>
		/// docDate of the latest transaction posting to the invoice other than the invoice itself,
		/// deleted ones included, or 0.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1 docDate \r\n                    FROM Posting Linked_Posting\r\n                    LEFT JOIN [Transaction] Linked_Transaction ON Linked_Posting.transactionFID = Linked_Transaction.transactionID\r\n                    WHERE [%Invoice%].invoiceID = Linked_Posting.invoiceFID AND  Linked_Transaction.transactionID != [%Invoice%].invoiceID\r\n                    ORDER BY Linked_Transaction.docDate DESC), 0)")]
		invoice_MaxLinkedPosting,
		/// <summary>
		/// 1 when a RecurrentPosting refers to the posting's transaction through its invoiceFID.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN (EXISTS(SELECT recurrentPostingID FROM RecurrentPosting WHERE RecurrentPosting.invoiceFID = [%Posting%].transactionFID)) THEN 1 ELSE 0 END) as bit)")]
		posting_hasAccrual,
		/// <summary>
		/// 1 when a TransactionLink lists the posting's transaction on its linked side, else 0; TOP
		/// 1 1 needs only the first match.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 1 FROM TransactionLink TL  WHERE TL.linkedTransactionFID = [%Posting%].transactionFID), 0) ")]
		posting_isLinked,
		/// <summary>
		/// Same test on the origin side of the link.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 1 FROM TransactionLink TL  WHERE TL.originTransactionFID = [%Posting%].transactionFID), 0) ")]
		posting_isOrigin,
		/// <summary>
		/// docDate of the origin transaction of a link whose linked side is the posting's
		/// transaction, or 0; TOP 1 without ORDER BY picks any one when several links exist.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 docDate \n                               FROM TransactionLink TL  \n                               LEFT JOIN [Transaction] OrTran ON OrTran.transactionID = TL.originTransactionFID\n                               WHERE TL.linkedTransactionFID = [%Posting%].transactionFID), 0) ")]
		posting_orginDate,
		/// <summary>
		/// paymentTransactionTypeFID of the Payment whose ID equals the posting's transaction, or
		/// -1 when there is no such Payment.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 paymentTransactionTypeFID \n                               FROM Payment PayTrn \n                               WHERE PayTrn.paymentID = [%Posting%].transactionFID), -1) ")]
		posting_paymentTransactionTypeFID,
		/// <summary>
		/// Latest reminderDate among the reminders that list this invoice; NULL when none.
		/// </summary>
		[TzSQLQuery("(SELECT MAX([Rem].reminderDate) FROM [Reminder] [Rem] WHERE [Rem].reminderID IN (SELECT [RemDet].reminderFID FROM [ReminderDetail] [RemDet] WHERE [RemDet].invoiceFID = [%Invoice%].invoiceID))")]
		invoice_LastReminderDate,
		/// <summary>
		/// Number of distinct invoices referenced by this payment's postings, excluding the
		/// constant key in the NOT test; the key is converted to a 36-character string before
		/// DISTINCT.
		/// </summary>
		[TzSQLQuery("(SELECT COUNT( DISTINCT CONVERT(varchar(36), [Post].invoiceFID)) FROM [Posting] [Post] WHERE NOT([Post].invoiceFID = '00000000-0000-0000-0000-000000000000') AND [Post].transactionFID = [%Payment%].paymentID)")]
		payment_InvoiceCount,
		/// <summary>
		/// Looks at the PaymentOrderDetail of this run whose PaymentOrder is newest by
		/// creationDate: state 4 gives 0, any other state 1, and no detail 0.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 (CASE WHEN POD.[state] = 4 THEN 0 ELSE 1 END)\n          FROM PaymentOrderDetail POD\n          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID\n          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), 0)")]
		paymentRun_isAccepted,
		/// <summary>
		/// state of that newest detail; without details the run's isSent picks -2 when it is 1 and
		/// -1 otherwise.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 POD.[state] \n          FROM PaymentOrderDetail POD\n          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID\n          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), (CASE WHEN [%PaymentRun%].isSent = 1 THEN -2 ELSE -1 END))")]
		paymentRun_latestState,
		/// <summary>
		/// Bit from the newest detail: a state other than -1 gives 1, a state of -1 falls back to
		/// the run's isSent, and no detail also gives isSent.
		/// </summary>
		[TzSQLQuery("CAST( IsNull((SELECT TOP 1 (CASE WHEN POD.[state]  ! = -1  THEN 1 ELSE [%PaymentRun%].isSent END) \n          FROM PaymentOrderDetail POD\n          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID\n          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), [%PaymentRun%].isSent) AS BIT)")]
		paymentRun_latestisSent,
		/// <summary>
		/// sendDate of the newest detail, or the run's own sentDate when there is no detail or its
		/// sendDate is NULL.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1  POD.sendDate\n          FROM PaymentOrderDetail POD\n          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID\n          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), [%PaymentRun%].sentDate)")]
		paymentRun_latestSentDate,
		/// <summary>
		/// bankMessage of the newest detail, or an empty string when there is none or it is NULL.
		/// </summary>
		[TzSQLQuery(" IsNull((SELECT TOP 1 POD.bankMessage \n          FROM PaymentOrderDetail POD\n          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID\n          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), '')")]
		paymentRun_latestBankMessage,
		/// <summary>
		/// Number of distinct invoices posted by the payment runs listed in this order's details,
		/// excluding the same constant key as payment_InvoiceCount.
		/// </summary>
		[TzSQLQuery("SELECT  COUNT(DISTINCT invoiceFID) FROM [Posting] [Post] WHERE [Post].invoiceFID != '00000000-0000-0000-0000-000000000000' AND [Post].transactionFID IN (SELECT paymentRunFID FROM [PaymentOrderDetail] [Pod] WHERE [Pod].paymentOrderFID = [%PaymentOrder%].paymentOrderID)")]
		paymentOrder_InvoiceCount,
		/// <summary>
		/// Sum of the Payment amounts of the runs in this order; NULL when the order has no
		/// details.
		/// </summary>
		[TzSQLQuery("SELECT SUM([PorPayment].amount) FROM [Payment] [PorPayment] WHERE [PorPayment].paymentID IN (SELECT paymentRunFID FROM [PaymentOrderDetail] [Pod] WHERE [Pod].paymentOrderFID = [%PaymentOrder%].paymentOrderID)")]
		paymentOrder_totalAmount,
		/// <summary>
		/// 1 when the order's state is not 4 and at least one of its details is not in state 4 and
		/// belongs to an unconfirmed transaction, else 0.
		/// </summary>
		[TzSQLQuery("(CASE \n                        WHEN\n                            ([%PaymentOrder%].[state] != 4 AND(SELECT COUNT(*)\n                            FROM PaymentOrderDetail POD\n                            LEFT JOIN[Transaction] PODT ON  PODT.transactionID = POD.paymentRunFID\n                            WHERE POD.paymentOrderFID = [%PaymentOrder%].paymentOrderID AND PODT.isConfirmed = 0 AND POD.[state] != 4) > 0) \n                        THEN 1\n                        ELSE 0 END)")]
		paymentOrder_isPending,
		/// <summary>
		/// Salutation of the reminder party's role-2 person, replaced by the role-1 person's
		/// salutation when it is blank after RTRIM. A NULL role-2 salutation does not pass the
		/// blank test, since RTRIM(NULL) = '' is unknown, so NULL comes back unchanged.
		/// </summary>
		[TzSQLQuery("(SELECT TOP 1 (CASE WHEN RTRIM([Rem_Per].salutation) = '' THEN (SELECT [Per].salutation FROM [Person] [Per] WHERE [Per].partyFID = [%Reminder%].partyFID AND [Per].personRoleFID = 1) ELSE [Rem_Per].salutation END) FROM [Person] [Rem_Per] WHERE [Rem_Per].partyFID = [%Reminder%].partyFID AND [Rem_Per].personRoleFID = 2)")]
		reminderSalutation,
		/// <summary>
		/// Code of the cost center on the posting of postingTypeFID 8 at the next postingIndex in
		/// the same transaction, or an empty string when there is none.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT CostCenter.code \n\t\t\tFROM Posting CCP\n\t\t\tLEFT JOIN CostCenter ON costCenterID = CCP.costCenterFID\n\t\t\tWHERE CCP.transactionFID = Posting.transactionFID AND CCP.postingTypeFID = 8 AND  CCP.postingIndex = Posting.postingIndex+1), '')")]
		posting_FollowingCostCenter,
		/// <summary>
		/// Bit: 1 when any posting of the same transaction has a costCenterFID other than -1.
		/// </summary>
		[TzSQLQuery("CAST(CASE\r\n                        WHEN EXISTS(SELECT 1 FROM  [%Posting%] P_CC WHERE P_CC.transactionFID =  [%Posting%].transactionFID AND P_CC.costCenterFID != -1) \r\n                        THEN 1\r\n                        ELSE 0 END as BIT)")]
		posting_isCcTransaction,
		/// <summary>
		/// 1 when the posting's transaction is a payment run in some PaymentOrderDetail or has a
		/// BankLink, else 0.
		/// </summary>
		[TzSQLQuery("(CASE \n                      WHEN \n                          EXISTS(SELECT paymentOrderDetailID FROM PaymentOrderDetail  WHERE PaymentOrderDetail.paymentRunFID = [%Posting%].transactionFID) \n                          OR\n\t                      EXISTS(SELECT bankLinkID FROM BankLink WHERE BankLink.transactionFID = [%Posting%].transactionFID) \n\t                    THEN 1\n                        ELSE 0 END)")]
		posting_bankLinked,
		/// <summary>
		/// 1 when the client's ReminderFee rows, found through the reminder's currency, are fewer
		/// than the reminder's reminderLevel: three fee rows with level 4 give 1, with level 3 give
		/// 0.
		/// </summary>
		[TzSQLQuery("(CASE WHEN\n\t\t(SELECT COUNT(*)\n\t\t FROM [ReminderFee] [RemMaxRemFee]\n\t\t LEFT JOIN [Currency] [RemMaxCurr] ON [RemMaxCurr].currencyID = [%Reminder%].currencyFID\n\t\t WHERE [RemMaxRemFee].clientFID = [RemMaxCurr].clientFID) < reminderLevel \n         THEN 1\n         ELSE 0 END)")]
		reminder_isMaxReminder,
		/// <summary>
		/// IDs of the tree items with the type and accAreaFID given by the two ?, in that order.
		/// </summary>
		[TzSQLQuery("(SELECT [CTV].coaTreeViewID FROM [CoaTreeView] [CTV] WHERE [CTV].type = ? AND [CTV].accAreaFID = ?)", new object[] { TzFieldParam.type, TzFieldParam.accAreaFID })]
		ctvIDs_byTypeAndAccAreaID,
		/// <summary>
		/// Account IDs of type-1 tree items in the accounting area given by the first ? within the
		/// master COA of the client given by the second ?.
		/// </summary>
		[TzSQLQuery("(SELECT [CTV].accountFID FROM [CoaTreeView] [CTV] WHERE [CTV].type = 1 AND [CTV].accAreaFID = ? AND [CTV].coaFID = (SELECT [CTV_COA].coaID FROM [COA] [CTV_COA] WHERE [CTV_COA].isMaster = 1 AND [CTV_COA].clientFID = ?))", new object[] { TzFieldParam.accAreaFID, TzFieldParam.clientFID })]
		accountIDs_byAccAreaIDandClientID,
		/// <summary>
		/// Clients linked to the user given by ?.
		/// </summary>
		[TzSQLQuery("(SELECT [UC].clientFID FROM [UserClient] [UC] WHERE [UC].userFID = ?)", new object[] { TzFieldParam.userFID })]
		clientIDs_byUserFID,
		/// <summary>
		/// Users belonging to the group given by ?.
		/// </summary>
		[TzSQLQuery("(SELECT [UA].userID FROM [UserAccount] [UA] WHERE [UA].userGroupFID = ?)", new object[] { TzFieldParam.userGroupFID })]
		userIDs_byUserGroupFID,
		/// <summary>
		/// Users sharing the licenseName of the user given by ?, that user included.
		/// </summary>
		[TzSQLQuery("(SELECT [UA].userID FROM [UserAccount] [UA] WHERE [UA].licenseName = (SELECT [UA1].licenseName FROM [UserAccount] [UA1] WHERE [UA1].userID =?))", new object[] { TzFieldParam.userFID })]
		userIDs_withSameLicense,
		/// <summary>
		/// Default currency of the client given by ?; NULL when the client has no IsDefault row.
		/// </summary>
		[TzSQLQuery("(SELECT [IsDef].defCurrencyFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = ?)", new object[] { TzFieldParam.clientFID })]
		defCurrencyID_byClientID,
		/// <summary>
		/// stopNum minus startNum, so a group from 100 to 199 gives 99.
		/// </summary>
		[TzSQLQuery("[%LocTreeItem%].stopNum - [%LocTreeItem%].startNum")]
		locGroupSize,
		/// <summary>
		/// Latest loginTime of the user across clients; with no UserClient rows the default
		/// '17530101' is returned, the earliest value SQL Server's datetime type can hold.
		/// </summary>
		[TzSQLQuery("ISNULL((SELECT MAX([UC].loginTime) FROM [UserClient] [UC] WHERE [UC].userFID = [%UserAccount%].userID), '17530101')")]
		userLastLogin,
		/// <summary>
		/// 0 when passKey has length 0; LEN ignores trailing spaces, so a key of only spaces also
		/// gives 0. Any other key gives 1, and a NULL passKey makes the test unknown, which also
		/// gives 1.
		/// </summary>
		[TzSQLQuery("CAST((CASE WHEN LEN([%Client%].passKey) = 0 THEN 0 ELSE 1 END) AS bit)")]
		isClientPasswordProtected,
		/// <summary>
		/// Flag from the UserClient row of this client and the user given by ?, 0 when there is no
		/// such row or the flag is NULL; the following userClient members read other columns the
		/// same way.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  UC.useTordaVo\n\t\t\t\t\t FROM UserClient UC\n\t\t\t\t\t WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useTordaVo,
		/// <summary>
		/// Same UserClient lookup for another flag column.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  UC.useObbenixArchive\n\t\t\t\t\t FROM UserClient UC\n\t\t\t\t\t WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useObbenixArchive,
		/// <summary>
		/// Same UserClient lookup for another flag column.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  UC.useDMS\n\t\t\t\t\t FROM UserClient UC\n\t\t\t\t\t WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useDMS,
		/// <summary>
		/// 1 when the client's dmsProvider is not 0, or either of two UserClient flags for the user
		/// given by ? equals 1; both ? take that user.
		/// </summary>
		[TzSQLQuery("CASE \n\t\t                WHEN \n                            [%Client%].dmsProvider != 0 OR\n                            IsNull((SELECT TOP 1  UC.useTordaVo\n\t\t\t\t\t                 FROM UserClient UC\n\t\t\t\t\t                 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0) = 1 OR \n\t\t\t                 IsNull((SELECT TOP 1  UC.useEInvoice\n\t\t\t\t\t                 FROM UserClient UC\n\t\t\t\t\t                 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0) = 1 THEN 1\n\t\t                     ELSE  0 END", new object[] { TzFieldParam.userFID, TzFieldParam.userFID })]
		userClient_isDMSUsed,
		/// <summary>
		/// Same UserClient lookup for another flag column.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  UC.useEInvoice\n\t\t\t\t\t FROM UserClient UC\n\t\t\t\t\t WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useEInvoice,
		/// <summary>
		/// Same UserClient lookup for another flag column.
		/// </summary>
		[TzSQLQuery("IsNull((SELECT TOP 1  UC.useDocuWare\n\t\t\t\t\t FROM UserClient UC\n\t\t\t\t\t WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useDocuWare,
		/// <summary>
		/// 1 when any StandingOrderInvoice row belongs to this standing order.
		/// </summary>
		[TzSQLQuery("CAST(CASE WHEN EXISTS(SELECT * FROM StandingOrderInvoice SOI WHERE SOI.standingOrderFID = [%StandingOrder%].standingOrderID) THEN 1 ELSE 0 END as bit)")]
		standingOrder_hasInvoices,
		/// <summary>
		/// 1 when the transaction itself has hasDocument = 1 or an Invoice with the same ID has it.
		/// </summary>
		[TzSQLQuery("CAST((SELECT (CASE WHEN [%Transaction%].hasDocument = 1 OR \n\t\t\t\t\t\t\t\t EXISTS(SELECT [%Transaction%].hasDocument \n\t\t\t\t\t\t\t\t\t     FROM Invoice Idoc \n\t\t\t\t\t\t\t\t\t     WHERE [%Transaction%].transactionID = Idoc.invoiceID AND Idoc.hasDocument = 1) THEN 1  ELSE 0 END )) as bit)")]
		transaction_HasAnyDocument,
		/// <summary>
		/// For transactionTypeFID 3 the barcode comes from the Invoice row with the same ID,
		/// otherwise from the transaction; both branches use the database's default collation so
		/// the CASE yields one collation.
		/// </summary>
		[TzSQLQuery("(CASE WHEN [%Transaction%].transactionTypeFID = 3  \r\n\t\t                THEN (SELECT Inv_Barcode.barCode COLLATE DATABASE_DEFAULT FROM Invoice Inv_BarCode WHERE Inv_BarCode.invoiceID = [%Transaction%].transactionID)\r\n\t\t                ELSE  [%Transaction%].barCode COLLATE DATABASE_DEFAULT END )")]
		transaction_AnyBarcode,
		/// <summary>
		/// 1 when the transaction is the origin of any TransactionLink.
		/// </summary>
		[TzSQLQuery("CAST ((CASE \r\n                   WHEN  EXISTS(SELECT * FROM TransactionLink T_hasBackPosting WHERE T_hasBackPosting.originTransactionFID = [%Transaction%].transactionID) \r\n                   THEN 1 ELSE 0 END) as BIT)")]
		transaction_hasBackPosting,
		/// <summary>
		/// Bit: the recurrent transaction already has a linked transaction in the year and month of
		/// executionDate; when dailyRounding is nonzero the day must match as well. The four ? take
		/// executionDate, executionDate, dailyRounding and executionDate in text order. Two linked
		/// transactions in that month still give 1.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*)\n\t\t              FROM RecurrentTransactionLink \n\t\t              LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID\n\t\t              WHERE recurrentTransactionFID = recurrentTransactionID AND YEAR([Transaction].docDate) = YEAR(?) \n\t\t\t\t            AND MONTH([Transaction].docDate) = MONTH(?)\n\t\t\t\t            AND (?=0 OR DAY([Transaction].docDate) = DAY(?))) as bit)", new object[] { TzFieldParam.executionDate, TzFieldParam.executionDate, TzFieldParam.dailyRounding, TzFieldParam.executionDate })]
		recurrent_Executed,
		/// <summary>
		/// Bit: whether any linked transaction exists at all, whatever its date.
		/// </summary>
		[TzSQLQuery("CAST((SELECT COUNT(*)\n\t\t              FROM RecurrentTransactionLink \n\t\t              LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID\n\t\t              WHERE recurrentTransactionFID = recurrentTransactionID) as bit)")]
		recurrent_Generated,
		/// <summary>
		/// 2 when any RecurrentPosting of this recurrent transaction refers to an invoice with
		/// personRoleFID 2, else 3 when one refers to role 3, else 1; with no postings both sums
		/// are NULL and the result is 1.
		/// </summary>
		[TzSQLQuery("(SELECT (CASE WHEN T.debtorInvocies > 0 THEN 2\n\t\t              WHEN T.creditorInvoices > 0 THEN 3\n\t\t\t\t\t  ELSE 1 END)\n\t\tFROM\n\t\t(SELECT SUM(CASE WHEN personRoleFID = 2 THEN 1 ELSE 0 END) as debtorInvocies, SUM(CASE WHEN personRoleFID = 3 THEN 1 ELSE 0 END) as creditorInvoices\n\t\t FROM RecurrentPosting\n\t\t LEFT JOIN Invoice ON Invoice.invoiceID = RecurrentPosting.invoiceFID\n\t\t WHERE RecurrentPosting.recurrentTransactionFID = [%RecurrentTransaction%].recurrentTransactionID) as T)")]
		recurrent_personRoleFID,
		/// <summary>
		/// Latest docDate among the linked transactions; NULL when none.
		/// </summary>
		[TzSQLQuery("(SELECT MAX([Transaction].docDate) FROM RecurrentTransactionLink LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID WHERE recurrentTransactionFID = recurrentTransactionID)")]
		recurrent_lastExecutionDate,
		/// <summary>
		/// Yields a fixed zero typed decimal(15,4), whatever the row.
		/// </summary>
		[TzSQLQuery("CONVERT(decimal(15,4), 0)")]
		recurrent_accrualAmount,
		/// <summary>
		/// Same fixed zero for the FC figure.
		/// </summary>
		[TzSQLQuery("CONVERT(decimal(15,4), 0)")]
		recurrent_accrualFCAmount,
		/// <summary>
		/// Same UserClient flag lookup for another column; the text is a verbatim string, so its
		/// line breaks stay part of the query.
		/// </summary>
		[TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useDMSViewer
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", new object[] { TzFieldParam.userFID })]
		userClient_useDMSViewer,
		// MWST-Periode, zu der ein Bericht (MWST-Abrechnung) gehört; -1 ohne
		[TzSQLQuery("IsNull((SELECT TOP 1 [RepVP].vatPeriodID FROM [VATPeriod] [RepVP] WHERE [RepVP].vatReportFID = [%Report%].reportID), -1)")]
		report_vatPeriodFID,
		// Zahlungsart ESR/ISR (TzPaymentType.ESR = 1)
		[TzSQLQuery("CAST((CASE WHEN [%PayType%].payTypeID = 1 THEN 1 ELSE 0 END) as bit)")]
		payType_isISR
	}
}
