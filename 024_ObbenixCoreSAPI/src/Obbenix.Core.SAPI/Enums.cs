/*
 * Binds each TzCriteriaFilter member to a SQL Server expression fragment through its TzSQLQuery
 * attribute, so that a member names a derived value and the attribute holds the text that computes
 * it. The values are balances, flags, default IDs, labels, counts and dates. Fragments refer to
 * the entity row they belong to through bracketed [%Name%] markers such as [%Invoice%] or
 * [%Posting%], and their inner subqueries are correlated to that row. Values that change per call
 * are written as ? markers, and the TzFieldParam arguments after the text list them in the same
 * order as the markers. Many fragments wrap their lookups in IsNull or CASE, so a missing row
 * yields a fixed fallback such as -1, 0 or an empty string instead of NULL.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Members are numbered one after another from 0 to 171, grouped by the table their fragment
    /// reads, and each carries exactly one TzSQLQuery attribute. A fragment is an expression, not a
    /// full statement: most are parenthesised scalar subqueries, CASE expressions or CASTs that can
    /// sit in a select list or a condition. Adding, removing or reordering ? markers in a fragment
    /// means changing its TzFieldParam arguments to match, because the two are paired by position.
    /// For example, recurrent_Executed passes executionDate, executionDate, dailyRounding and
    /// executionDate for its four markers in that order.
    /// </summary>
    public enum TzCriteriaFilter
    {
        // 1 bankAccount
        [TzSQLQuery("IsNull((CASE WHEN [%BankAccountType%].bankAccountTypeID = 1 THEN #531807# WHEN [%BankAccountType%].bankAccountTypeID = 2 THEN #531809# WHEN [%BankAccountType%].bankAccountTypeID = 3 THEN #531808# END), [%BankAccountType%].name)")]  bankAccountTypeName = 0,
        /// <summary>
        /// Sums the payments whose paymentTransactionTypeFID is 3 and whose transaction is neither
        /// confirmed nor deleted, taken through the payment run of this bank account. The factor
        /// 5-2*personRoleFID gives +1 for role 2 and -1 for role 3. A role-2 payment of 100 and a
        /// role-3 payment of 40 therefore give 100 - 40 = 60. With no matching rows SUM returns
        /// NULL, and the outer IsNull turns that into 0, so an idle account reports 0 rather than
        /// NULL.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT SUM((5-2*personRoleFID)*amount)--(receivables - payables)
                            FROM Payment BAPayment
                            LEFT JOIN [Transaction] BATran on BATran.transactionID = BAPayment.paymentID
                            LEFT JOIN PaymentRun BAPaymentRun on BAPaymentRun.paymentRunID = BAPayment.paymentID
                            WHERE BAPayment.paymentTransactionTypeFID = 3 AND BATran.isConfirmed = 0  AND BATran.isDeleted = 0 
                            AND BAPaymentRun.bankAccountFID = [%BankAccount%].bankAccountID),0)")]                                      bankAccount_PaymentRun = 1,
        [TzSQLQuery(@"(SELECT CASE WHEN BAAccount.accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + BAAccount.startingBalance 
                        WHEN BAAccount.accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + BAAccount.startingBalance
                        WHEN BAAccount.accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit 
                        WHEN BAAccount.accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit 
                        END 
                        FROM [Balance] 
                        LEFT JOIN Account BAAccount ON [Balance].accountFID = BAAccount.accountID
                        WHERE [Balance].accountFID = [%BankAccount%].accountFID AND [Balance].fiscalYearFID = ? )+ [%BankAccount%].creditLine", TzFieldParam.fiscalYearFID)]                                                                              bankAccount_Disposable = 2,
        /// <summary>
        /// Joins the bankAccount_Disposable formula and the bankAccount_PaymentRun sum, in that
        /// order: balance, plus creditLine, plus the signed total of unconfirmed type-3 payments.
        /// Continuing the Disposable example of 1600 with a pending payment sum of 60 gives 1660.
        /// Only the payment part is guarded by IsNull, so a missing Balance row still makes the
        /// whole value NULL. Both halves are written out here again rather than referenced, so a
        /// change to either formula must be repeated in this text.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN BAAccount.accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + BAAccount.startingBalance 
                    WHEN BAAccount.accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + BAAccount.startingBalance
                    WHEN BAAccount.accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit 
                    WHEN BAAccount.accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit 
                    END 
                    FROM [Balance] 
                    LEFT JOIN Account BAAccount ON [Balance].accountFID = BAAccount.accountID
                    WHERE [Balance].accountFID = [%BankAccount%].accountFID AND [Balance].fiscalYearFID = ? ) + [%BankAccount%].creditLine +
                    IsNull((SELECT SUM((5-2*personRoleFID)*amount)--(receivables - payables)
                                        FROM Payment BAPayment
                                        LEFT JOIN [Transaction] BATran on BATran.transactionID = BAPayment.paymentID
                                        LEFT JOIN PaymentRun BAPaymentRun on BAPaymentRun.paymentRunID = BAPayment.paymentID
                                        WHERE BAPayment.paymentTransactionTypeFID = 3 AND BATran.isConfirmed = 0 AND BATran.isDeleted = 0 
                                        AND BAPaymentRun.bankAccountFID = [%BankAccount%].bankAccountID),0)", TzFieldParam.fiscalYearFID)]                                                                              bankAccount_Available = 3,

        // 2 account
        [TzSQLQuery("IsNull((CASE WHEN [%AccountType%].accTypeID = 1 THEN #531800# WHEN [%AccountType%].accTypeID = 2 THEN #531801# WHEN [%AccountType%].accTypeID = 3 THEN #531802# WHEN [%AccountType%].accTypeID = 4 THEN #531803# END) , [%AccountType%].name)")]  accountTypeName = 4,

        // 3 payType
        [TzSQLQuery("IsNull((CASE WHEN [%PayType%].payTypeID = 1 THEN #532950# WHEN [%PayType%].payTypeID = 2 THEN #532951# WHEN [%PayType%].payTypeID = 3 THEN #532952# WHEN [%PayType%].payTypeID = 4 THEN #532953# WHEN [%PayType%].payTypeID = 5 THEN #532954# WHEN [%PayType%].payTypeID = 6 THEN #532955# WHEN [%PayType%].payTypeID = 7 THEN #532956# WHEN [%PayType%].payTypeID = 8 THEN #532957# WHEN [%PayType%].payTypeID = 9 THEN #532958# WHEN [%PayType%].payTypeID = 10 THEN #532959# END), [%PayType%].name)")]  payTypeName = 5,
        // 4 client
        [TzSQLQuery("IsNull((CASE [%Client%].xmlBackupState WHEN 0 THEN #3441# WHEN 1 THEN #3442# ELSE #3443# END),'')")]                                                                                                           clientXMLBackupState = 6,
        // 5 userGroup
        [TzSQLQuery("IsNull((CASE WHEN [%UserGroup%].userGroupID = 1 THEN #534200# WHEN [%UserGroup%].userGroupID = 2 THEN #534201# WHEN [%UserGroup%].userGroupID = 3 THEN #534202# END) , [%UserGroup%].description)")]  userGroupDescription = 7,

        /// <summary>
        /// Chooses one of three #-delimited tokens by the pay type's personRoleFID of 1, 2 or 3.
        /// Any other role makes the CASE NULL, and IsNull then returns an empty string. The
        /// neighbouring name members fall back to the row's name column instead.
        /// </summary>
        [TzSQLQuery("IsNull((CASE WHEN [%PayType%].personRoleFID = 1 THEN #531804# WHEN [%PayType%].personRoleFID = 2 THEN #531806# WHEN [%PayType%].personRoleFID = 3 THEN #531805# END), '')")]      payTypeUsedIn = 8,

        //Liquidity Group Type
        [TzSQLQuery("IsNull((CASE WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 1 THEN #532900# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 2 THEN #532901# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 3 THEN #532902# WHEN [%LiquidityGroupType%].liquidityGroupTypeID = 4 THEN #532903# END) , [%LiquidityGroupType%].name)")]  liquidityGroupTypeName = 9,

        // 7 CoaTreeView
        [TzSQLQuery("(SELECT CASE WHEN [%Account%].accTypeFID = 1 THEN [Balance].amountDebit - [Balance].amountCredit  + [%Account%].startingBalance WHEN [%Account%].accTypeFID = 2 THEN ([Balance].amountCredit + [Balance].resultCFCreditAmount) - ([Balance].amountDebit + [Balance].resultCFDebitAmount) + [%Account%].startingBalance WHEN [%Account%].accTypeFID = 3 THEN [Balance].amountCredit - [Balance].amountDebit WHEN [%Account%].accTypeFID = 4 THEN [Balance].amountDebit - [Balance].amountCredit END FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", TzFieldParam.fiscalYearFID)]                                                                              accountBalance = 10,
        /// <summary>
        /// Counterpart of accountBalance in foreign currency. It uses the same accTypeFID branches
        /// over the FC debit and credit columns and startingBalanceFC. Like accountBalance, it
        /// reads [%Account%] directly instead of joining Account, and it yields NULL for a fiscal
        /// year that has no Balance row.
        /// </summary>
        [TzSQLQuery("(SELECT CASE WHEN [%Account%].accTypeFID = 1 THEN [Balance].amountDebitFC - [Balance].amountCreditFC + [%Account%].startingBalanceFC WHEN [%Account%].accTypeFID = 2 THEN ([Balance].amountCreditFC + [Balance].resultCFCreditAmount)  - ([Balance].amountDebitFC + [Balance].resultCFDebitAmount) + [%Account%].startingBalanceFC WHEN [%Account%].accTypeFID = 3 THEN [Balance].amountCreditFC - [Balance].amountDebitFC WHEN [%Account%].accTypeFID = 4 THEN [Balance].amountDebitFC - [Balance].amountCreditFC END FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", TzFieldParam.fiscalYearFID)]                                                                              accountBalanceFC = 11,
        /// <summary>
        /// Raw debit total of the account's Balance row for the ? fiscal year, with no sign and no
        /// starting balance applied. It is NULL when that year has no Balance row, because there is
        /// no IsNull around the subquery.
        /// </summary>
        [TzSQLQuery("(SELECT [Balance].amountDebit FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", TzFieldParam.fiscalYearFID)]                                                                              accountDebitAmount = 12,
        /// <summary>
        /// Yields 1 when at least one PayMethod points at this account. EXISTS stops at the first
        /// match, and the CAST gives the column a bit type instead of int.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT [PayMethod].accountFID FROM [PayMethod]  WHERE [PayMethod].accountFID = [%Account%].accountID) THEN 1 ELSE 0 END) AS bit)")]                                                                              isPaymentAccount = 13,
        /// <summary>
        /// Credit counterpart of accountDebitAmount, read from the same Balance row. It is likewise
        /// NULL for a year without a Balance row.
        /// </summary>
        [TzSQLQuery("(SELECT [Balance].amountCredit FROM [Balance] WHERE [Balance].accountFID = [%Account%].accountID AND [Balance].fiscalYearFID = ? )", TzFieldParam.fiscalYearFID)]                                                                              accountCreditAmount = 14,

        /// <summary>
        /// Looks up the accTypeFID of the account that a chart-of-accounts tree item points at. It
        /// yields -1 when no Account row matches the item's accountFID, so callers can test for -1
        /// rather than NULL.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT [Account].accTypeFID FROM [Account] WHERE [Account].accountID = [%CoaTreeView%].accountFID), -1)")]                                                                              accTypeFID = 15,
        /// <summary>
        /// Same lookup as accTypeFID, but for the account's currencyFID, with the same -1 fallback
        /// when no account matches.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT [Account].currencyFID FROM [Account] WHERE [Account].accountID = [%CoaTreeView%].accountFID), -1)")]                                                                              currencyFID = 16,
        /// <summary>
        /// Only items of type 1 can yield 1. Such an item has a mirror when the same chart (the
        /// same coaFID) also holds a type-4 item for the same accountFID. Items of any other type
        /// go to the outer ELSE and yield 0 without the EXISTS being needed.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN [%COATreeView%].type = 1 THEN (CASE WHEN EXISTS(SELECT [CTV].coaTreeViewID FROM [COATreeView] [CTV] WHERE [CTV].accountFID = [%COATreeView%].accountFID AND [CTV].type = 4 AND [CTV].coaFID = [%COATreeView%].coaFID) THEN 1 ELSE 0 END) ELSE 0 END) AS bit)")]                                                                              coaItemHasMirror = 17,
        /// <summary>
        /// Counts the COATreeViewState rows recorded for this tree item under the view passed as ?.
        /// The WHERE clause filters on the joined tree item's ID, so state rows with no matching
        /// tree item drop out. The result is a plain count, 0 or more, not a bit.
        /// </summary>
        [TzSQLQuery("(SELECT count(*) FROM [COATreeViewState] [CTVS] LEFT JOIN [COATreeView] [CTV] ON [CTVS].coaTreeViewFID = [CTV].coaTreeViewID WHERE [CTV].coaTreeViewID = [%COATreeView%].coaTreeViewID AND [CTVS].coaViewFID = ?)", TzFieldParam.coaViewFID)]                                                                              countCoaTreeViewStatesByAccArea = 18,
        /// <summary>
        /// Takes the defBudgetFID of the ? fiscal year and sums that budget's BudgetPeriod amounts
        /// for the tree item's account. Periods of 100, 250 and 50 give 400. The result is 0 when
        /// the year has no default budget or the account has no periods in it, because the sum is
        /// then NULL and IsNull replaces it.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT SUM([BP].amount) 
			 FROM BudgetPeriod [BP]
			 WHERE [BP].accountFID = [%COATreeView%].accountFID AND [BP].budgetFID = (SELECT BFY.defBudgetFID FROM FiscalYear BFY WHERE BFY.fiscalYearID = ?)), 0)", TzFieldParam.fiscalYearFID)]                                                                              coaTreeViewDefBudget = 19,
        /// <summary>
        /// Reads the accAreaFID of the tree item named by this item's groupID. It yields -1 when
        /// groupID matches no tree item.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT [CTV].accAreaFID FROM [COATreeView] [CTV] WHERE [CTV].coaTreeViewID = [%CoaTreeView%].groupID), -1)")]                                                                              groupAccAreaFID = 20,
        /// <summary>
        /// Same pattern through parentID. An item whose parentID matches no tree item yields -1.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT [CTV].accAreaFID FROM [COATreeView] [CTV] WHERE [CTV].coaTreeViewID = [%CoaTreeView%].parentID), -1)")]                                                                              parentAccAreaFID = 21,

        //FiscalYear
        [TzSQLQuery("CAST ((CASE WHEN [%FiscalYear%].dateFrom = (SELECT MIN([FY].dateFrom) FROM [FiscalYear] [FY] WHERE [FY].clientFID = [%FiscalYear%].clientFID) THEN 1 ELSE 0 END) AS bit)")]                                                                              fyIsFirst = 22,

        //Bank Account
        [TzSQLQuery("ISNULL((SELECT [IsDef].defBankAccountFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%BankAccount%].clientFID), -1)")]                                                                              defBankAccountFID = 23,
        /// <summary>
        /// Counts the IsDefault rows that name this bank account as their default. The cast to bit
        /// turns any non-zero count into 1, so two clients using it as default still give 1. This
        /// check runs across all clients, while defBankAccountFID just above is limited to the
        /// row's own client.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defBankAccountFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defBankAccountFID = [%BankAccount%].bankAccountID) AS bit)")]                                                                              isDefaultBankAccount = 24,

        //Payment Method
        [TzSQLQuery("(Select COUNT(*) FROM [Debtor] [Deb] WHERE [Deb].payMethodFID = [%PayMethod%].payMethodID) + (Select COUNT(*) FROM [Creditor] [Cre] WHERE [Cre].payMethodFID = [%PayMethod%].payMethodID)")]                                                                              isDefaultPayMethod = 25,

        //Country
        [TzSQLQuery("ISNULL((SELECT [IsDef].defCountryFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Country%].clientFID), -1)")]                                                                              defCountryFID = 26,
        /// <summary>
        /// Flag counterpart of defCountryFID. That member returns the client's default country ID
        /// or -1, while this one marks each country that any IsDefault row names as default.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defCountryFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCountryFID = [%Country%].countryID) AS bit)")]                                                                              isDefaultCountry = 27,

        //Currency
        [TzSQLQuery("ISNULL((SELECT [IsDef].defCurrencyFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Currency%].clientFID), -1)")]                                                                              defCurrencyFID = 28,
        /// <summary>
        /// Same count-to-bit test for currencies. Any IsDefault row naming this currency as
        /// defCurrencyFID makes it 1.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defCurrencyFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCurrencyFID = [%Currency%].currencyID) as bit)")]                                                                              isDefaultCurrency = 29,
        /// <summary>
        /// Yields 1 when postings exist on the single account that the inner TOP 1 subquery returns
        /// from the accounts carrying this currency. If no account has the currency, the inner
        /// subquery is NULL, no posting matches it, and the result is 0.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [PST].accountFID FROM [Posting] [PST] WHERE [PST].accountFID = (SELECT TOP 1 [Acc].accountID FROM [Account] [Acc] WHERE [Acc].currencyFID = [%Currency%].currencyID)) THEN 1 ELSE 0 END) as bit)")]                                                                              isUsedCurrency = 30,
        /// <summary>
        /// Yields 1 as soon as any Account carries this currency, whether or not that account has
        /// postings.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [Acc].accountID FROM [Account] [Acc] WHERE [Acc].currencyFID = [%Currency%].currencyID) THEN 1 ELSE 0 END) as bit)")]                                                                              isUsedCurrencyInAccount = 31,

        //VAT
        [TzSQLQuery(@"CAST((CASE WHEN NOT EXISTS(SELECT [VATGrp].vatFID FROM [VATGroupDetail] [VATGrp] 
						  LEFT JOIN [VatPeriodGroup] [VATGrpPrd] ON [VATGrpPrd].vatPeriodGroupID = [VATGrp].vatPeriodGroupFID 
						WHERE ([VATGrp].vatFID =[%VAT%].vatID AND [VATGrpPrd].vatPeriodFID = ?)) 
				  AND EXISTS((SELECT [VATPst].vatFID 
							FROM [Posting] [VATPst] 
							LEFT JOIN [Transaction] [VatTrn] ON [VATPst].transactionFID = [VatTrn].transactionID
							WHERE [VATPst].vatFID = [%VAT%].vatID AND [VatTrn].isDeleted = 0)) THEN 0 ELSE 1 END) as bit)", TzFieldParam.vatPeriodFID)]                                                                              isUsedVAT = 32,
        /// <summary>
        /// Takes the rate from this VAT code's VATRate row whose VATPeriod starts latest. Because
        /// of the LEFT JOIN, a rate with no period has a NULL dateFrom. SQL Server sorts NULLs last
        /// in descending order, so such a row wins only when no dated row exists. A VAT code with
        /// no rate rows yields NULL. The three members that follow repeat this query for quote,
        /// accountFID and isInputTax.
        /// </summary>
        [TzSQLQuery(@"(SELECT TOP 1 rate FROM [VATRate] [VATRate_rate] 
		               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_rate].vatPeriodFID
		               WHERE [VATRate_rate].vatFID = [%VAT%].vatID
		               ORDER BY dateFrom DESC)")]                                                                              lastVATRate = 33,
        /// <summary>
        /// Same latest-period lookup as lastVATRate, returning the quote column. It uses its own
        /// table alias so the two subqueries can appear in one statement.
        /// </summary>
        [TzSQLQuery(@"(SELECT TOP 1 quote FROM [VATRate] [VATRate_quote] 
		               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_quote].vatPeriodFID
		               WHERE [VATRate_quote].vatFID = [%VAT%].vatID
		               ORDER BY dateFrom DESC)")]                                                                              lastVATQuote = 34,
        /// <summary>
        /// Returns the accountFID of the latest-period VATRate row, chosen by the same dateFrom
        /// ordering as the rate and the quote.
        /// </summary>
        [TzSQLQuery(@"(SELECT TOP 1 accountFID FROM [VATRate] [VATRate_accountFID] 
		               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_accountFID].vatPeriodFID
		               WHERE [VATRate_accountFID].vatFID = [%VAT%].vatID
		               ORDER BY dateFrom DESC)")]                                                                              lastVATaccountFID = 35,
        /// <summary>
        /// Returns isInputTax from the latest-period VATRate row, chosen by the same ordering. It
        /// is NULL when the VAT code has no rates.
        /// </summary>
        [TzSQLQuery(@"(SELECT TOP 1 isInputTax FROM [VATRate] [VATRate_isInputTax] 
		               LEFT JOIN VATPeriod ON vatPeriodID = [VATRate_isInputTax].vatPeriodFID
		               WHERE [VATRate_isInputTax].vatFID = [%VAT%].vatID
		               ORDER BY dateFrom DESC)")]                                                                              lastVATisInputTax = 36,

        //Language
        [TzSQLQuery("ISNULL((SELECT [IsDef].defLanguageFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%Language%].clientFID), -1)")]                                                                              defLanguageFID = 37,
        /// <summary>
        /// Yields 1 when any IsDefault row names this language as its default, counted across all
        /// clients like the other isDefault members.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defLanguageFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defLanguageFID = [%Language%].languageID) as bit)")]                                                                              isDefaultLanguage = 38,

        //PayTerm
        [TzSQLQuery("ISNULL((SELECT [IsDef].defDebtorPaymentTermFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%PayTerm%].clientFID), -1)")]                                                                              defDebtorPayTermFID = 39,
        /// <summary>
        /// Yields 1 when any IsDefault row names this pay term as the debtor default. The creditor
        /// pair below reads a separate column, so one term can carry both flags at once.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defDebtorPaymentTermFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defDebtorPaymentTermFID = [%PayTerm%].payTermID) as bit)")]                                                                              isDebtorDefaultPayTerm = 40,
        /// <summary>
        /// Returns the creditor default pay term of the row's client. It yields -1 when the client
        /// has no IsDefault row or that column is NULL.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT [IsDef].defCreditorPaymentTermFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = [%PayTerm%].clientFID), -1)")]                                                                              defCreditorPayTermFID = 41,
        /// <summary>
        /// Flag counterpart of defCreditorPayTermFID, counted over all IsDefault rows and cast so
        /// that any non-zero count gives 1.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defCreditorPaymentTermFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCreditorPaymentTermFID = [%PayTerm%].payTermID) as bit)")]                                                                              isCreditorDefaultPayTerm = 42,

        //Payment Type
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defDebitPaymentTypeFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defDebitPaymentTypeFID = [%PayType%].payTypeID AND [IsDef].clientFID = ?) as bit)", TzFieldParam.clientFID)]                                                                              isDefaultDebitPaymentTypeFID = 43,
        /// <summary>
        /// Unlike most isDefault members, the two pay-type flags count only the IsDefault row of
        /// the client passed as ?. The same pay type can therefore be the default for one client
        /// and not for another.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([IsDef].defCreditPaymentTypeFID) FROM [IsDefault] [IsDef] WHERE [IsDef].defCreditPaymentTypeFID = [%PayType%].payTypeID AND [IsDef].clientFID = ?) as bit)", TzFieldParam.clientFID)]                                                                              isDefaultCreditPaymentTypeFID = 44,

        //NumberRange
        [TzSQLQuery("ISNULL((SELECT [FY].defDocumentNumberFID FROM [FiscalYear] [FY] WHERE [FY].fiscalYearID = [%NumRange%].fiscalYearFID), -1)")]                                                                              defDocumentNumberFID = 45,
        /// <summary>
        /// Counts the fiscal years whose defDocumentNumberFID is this number range. The cast turns
        /// any non-zero count into 1.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT([FY].defDocumentNumberFID) FROM [FiscalYear] [FY] WHERE [FY].defDocumentNumberFID = [%NumRange%].numRangeID) as bit)")]                                                                              isDefaultDocumentNumber = 46,
        /// <summary>
        /// Finds the lowest start number above this range's startNum within the same fiscal year
        /// and returns one less. Ranges starting at 1000 and 5000 give 4999 for the first range.
        /// The range at 5000 has no successor, so it gets 2147483647, the largest int. Two ranges
        /// with equal startNum do not bound each other, because the comparison is strictly greater.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT TOP 1 [NR].startNum - 1 FROM [NumRange] [NR] WHERE [NR].fiscalYearFID = [%NumRange%].fiscalYearFID AND [NR].startNum > [%NumRange%].startNum ORDER BY [NR].startNum), 2147483647)")]                                                                              numRangeStopNum = 47,

        //Budget
        [TzSQLQuery("CAST((SELECT COUNT([FY].defBudgetFID) FROM [FiscalYear] [FY] WHERE [FY].defBudgetFID = [%Budget%].budgetID) as bit)")]                                                                              isDefaultBudget = 48,

        //CostCenter
        [TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [CCM].costCenterMethodID FROM [CostCenterMethod] [CCM] WHERE [CCM].costCenterMasterFID = [%CostCenter%].costCenterID) THEN 1 ELSE 0 END) as bit)")]                                                                              costCenterIsMethod = 49,
        /// <summary>
        /// Yields 1 when some cost center names this one as its parentFID and is not a project
        /// (isProject = 0). A cost center whose only children are projects yields 0.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS (SELECT [CC1].costCenterID FROM [CostCenter] [CC1] WHERE [CC1].parentFID = [%CostCenter%].costCenterID AND [CC1].isProject = 0) THEN 1 ELSE 0 END) as bit)")]                                                                              costCenterIsParent = 50,

        // Recurrent
        [TzSQLQuery("[%Posting%].amount*[%Posting%].isDebit")]                                                                              recurrentDebitAmount = 51,
        /// <summary>
        /// isDebit is used as 0 or 1, so amount*(1 - isDebit) is the amount on credit postings and
        /// 0 on debit ones. Together with recurrentDebitAmount, each posting fills exactly one of
        /// the two columns. A credit posting of 80 gives debit 0 and credit 80.
        /// </summary>
        [TzSQLQuery("[%Posting%].amount*(1 - [%Posting%].isDebit)")]                                                                              recurrentCreditAmount = 52,
        /// <summary>
        /// When the posting's account is the ? account, it shows the posting amount; otherwise it
        /// shows the VAT amount, on the debit side only. For a debit posting with amount 100 and
        /// vatAmount 20, the result is 100 when viewed from its own account and 20 when viewed from
        /// another account.
        /// </summary>
        [TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].amount*[%Posting%].isDebit ELSE [%Posting%].vatAmount*[%Posting%].isDebit END", TzFieldParam.accountFID)]                                                                              debitAmount = 53,
        /// <summary>
        /// Credit-side twin of debitAmount, using the same account test and the factor (1 -
        /// isDebit).
        /// </summary>
        [TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].amount*(1 - [%Posting%].isDebit) ELSE [%Posting%].vatAmount*(1 - [%Posting%].isDebit) END", TzFieldParam.accountFID)]                                                                              creditAmount = 54,
        /// <summary>
        /// Same account test as debitAmount, over fcAmount and vatFcAmount.
        /// </summary>
        [TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].fcAmount*[%Posting%].isDebit ELSE  [%Posting%].vatFcAmount*[%Posting%].isDebit END", TzFieldParam.accountFID)]                                                                              debitFcAmount = 55,
        /// <summary>
        /// Credit-side twin of debitFcAmount.
        /// </summary>
        [TzSQLQuery("CASE WHEN [%Posting%].accountFID = ? THEN [%Posting%].fcAmount*(1 - [%Posting%].isDebit) ELSE  [%Posting%].vatFcAmount*(1 - [%Posting%].isDebit) END", TzFieldParam.accountFID)]                                                                              creditFcAmount = 56,
        /// <summary>
        /// Non-zero only for debit postings. A vatPercent of exactly 100 returns the amount alone,
        /// and any other value adds vatAmount. A debit of 100 with 20 VAT gives 120, and a credit
        /// posting gives 0.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].isDebit = 1 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END) ELSE 0 END)")]                                                                              debitGrossAmount = 57,
        /// <summary>
        /// Credit-side twin of debitGrossAmount. Debit postings give 0.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].isDebit = 0 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END) ELSE 0 END)")]                                                                              creditGrossAmount = 58,
        /// <summary>
        /// Same gross rule over fcAmount and vatFcAmount, on the debit side.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].isDebit = 1 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END) ELSE 0 END)")]                                                                              debitGrossFcAmount = 59,
        /// <summary>
        /// Same gross rule over the foreign-currency amounts, on the credit side.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].isDebit = 0 THEN (SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END) ELSE 0 END)")]                                                                              creditGrossFcAmount = 60,

        /// <summary>
        /// Gross amount regardless of side, with no sign applied: 100 plus 20 VAT gives 120, unless
        /// vatPercent is 100, in which case only the amount is returned.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].amount ELSE [%Posting%].amount + [%Posting%].vatAmount END)")]                                                                              grossAmount = 61,
        /// <summary>
        /// Foreign-currency gross amount, using the same vatPercent-100 exception.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE WHEN [%Posting%].vatPercent = 100 THEN [%Posting%].fcAmount ELSE [%Posting%].fcAmount + [%Posting%].vatFcAmount END)")]                                                                              grossFcAmount = 62,
        /// <summary>
        /// Latest modifyDate among the transactions of one type, one user and one fiscal year. The
        /// three arguments fill the markers in the order type, user, year. The result is NULL when
        /// no transaction matches.
        /// </summary>
        [TzSQLQuery(@"(SELECT MAX([LastTrn].modifyDate) FROM [Transaction] [LastTrn] WHERE [LastTrn].transactionTypeFID = ? AND [LastTrn].userFID = ? AND [LastTrn].fiscalYearFID = ?)", TzFieldParam.transactionType, TzFieldParam.userFID, TzFieldParam.fiscalYearFID)]                                                                              lastTransbyType = 63,

        // 8 Party
        [TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Deb.debtorID FROM [Debtor] Deb WHERE Deb.partyFID = [%Party%].partyID) THEN 1 ELSE 0 END) as bit)")]                                                                              partyIsHaveDebtor = 64,
        /// <summary>
        /// Yields 1 when at least one Creditor row belongs to this party, using the same EXISTS
        /// pattern as partyIsHaveDebtor.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Cre.creditorID FROM [Creditor] Cre WHERE Cre.partyFID = [%Party%].partyID) THEN 1 ELSE 0 END) as bit)")]                                                                              partyIsHaveCreditor = 65,
        /// <summary>
        /// Looks only for persons with personRoleFID 1 on the party. Persons in other roles do not
        /// count.
        /// </summary>
        [TzSQLQuery("CAST((CASE WHEN EXISTS(SELECT Per.personID FROM [Person] Per WHERE Per.partyFID = [%Party%].partyID AND Per.personRoleFID = 1) THEN 1 ELSE 0 END) as bit)")]                                                                              partyIsHavePerson = 66,

        /// <summary>
        /// Checks for a person with personRoleFID 2 on the debtor's party. The count is cast, so
        /// several such persons still give 1.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT(*) FROM [Person] [Per] WHERE [Per].partyFID = [%Debtor%].partyFID AND [Per].personRoleFID = 2) AS bit)")]                                                                              debtorIsHavePerson = 67,
        /// <summary>
        /// Creditor counterpart of debtorIsHavePerson: it checks for personRoleFID 3 persons on the
        /// creditor's party.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT(*) FROM [Person] [Per] WHERE [Per].partyFID = [%Creditor%].partyFID AND [Per].personRoleFID = 3) AS bit)")]                                                                              creditorIsHavePerson = 68,

        /// <summary>
        /// Yields 1 when a Party row exists with the person's partyFID.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT(*) FROM [Party] [CParty] WHERE [CParty].partyID = [%Person%].partyFID) AS bit)")]                                                                              personIsHaveParty = 69,
        /// <summary>
        /// Yields 1 when the person's party has any Debtor row, whatever the person's own role.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT(*) FROM [Debtor] [CDebtor] WHERE [CDebtor].partyFID = [%Person%].partyFID) AS bit)")]                                                                              personIsHaveDebtor = 70,
        /// <summary>
        /// Yields 1 when the person's party has any Creditor row.
        /// </summary>
        [TzSQLQuery("CAST((SELECT COUNT(*) FROM [Creditor] [CCreditor] WHERE [CCreditor].partyFID = [%Person%].partyFID) AS bit)")]                                                                              personIsHaveCreditor = 71,
        /// <summary>
        /// Reads one column of the party's person with personRoleFID 1; the members through
        /// personSalutation repeat this for other columns. Each is a scalar subquery, so it yields
        /// NULL when the party has no such person. It also expects at most one such person, since
        /// SQL Server rejects a scalar subquery that returns more than one row.
        /// </summary>
        [TzSQLQuery("(SELECT [Per].[title] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personTitle = 72,
        [TzSQLQuery("(SELECT [Per].[firstName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personFirstName = 73,
        [TzSQLQuery("(SELECT [Per].[middleName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personMiddleName = 74,
        [TzSQLQuery("(SELECT [Per].[lastName] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personLastName = 75,
        [TzSQLQuery("(SELECT [Per].[titleSuffix] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personTitleSuffix = 76,
        [TzSQLQuery("(SELECT [Per].[jobTitle] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personJobTitle = 77,
        [TzSQLQuery("(SELECT [Per].[telephone] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personTelephone = 78,
        [TzSQLQuery("(SELECT [Per].[mobile] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personMobile = 79,
        [TzSQLQuery("(SELECT [Per].[email] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personEmail = 80,
        /// <summary>
        /// The same role-1 salutation is the fallback that reminderSalutation uses when the role-2
        /// person's salutation is blank.
        /// </summary>
        [TzSQLQuery("(SELECT [Per].[salutation] FROM [Person] [Per] WHERE [Per].partyFID = [%Party%].partyID AND [Per].personRoleFID = 1)")]                                                                              personSalutation = 81,

        /// <summary>
        /// Yields 1 when any invoice with personRoleFID 2 exists for the debtor's party. The result
        /// is an int from the CASE, not a bit cast.
        /// </summary>
        [TzSQLQuery("CASE WHEN EXISTS(SELECT [Inv].invoiceID FROM [Invoice] [Inv] WHERE [Inv].partyFID =  [%Debtor%].partyFID AND [Inv].personRoleFID =  2) THEN 1 ELSE 0 END")]                                                                              isUsed_Debtor = 82,
        /// <summary>
        /// Creditor counterpart of isUsed_Debtor: it tests invoices with personRoleFID 3 on the
        /// creditor's party.
        /// </summary>
        [TzSQLQuery("CASE WHEN EXISTS(SELECT [Inv].invoiceID FROM [Invoice] [Inv]WHERE [Inv].partyFID = [%Creditor%].partyFID AND [Inv].personRoleFID =  3) THEN 1 ELSE 0 END")]                                                                              isUsed_Creditor = 83,

        // 9 Invoice
        [TzSQLQuery(@"(IsNull((SELECT SUM(debitAmount - creditAmount) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID)]                                                                              invoice_ConfirmedBalance = 84,
        /// <summary>
        /// Computes the factor s = (3 - personRoleFID)*2 - 1, which is 1 for role 2 and -1 for role
        /// 3. The whole expression (sum - total * -s) * s comes out as sum*s + total. For role 2
        /// with total 100 and a balance sum of -100: (-100 + 100) * 1 = 0. For role 3 with total
        /// 100 and a sum of 100: (100 - 100) * -1 = 0. The sum covers every fiscal year of the
        /// invoice's client that starts no later than the ? year, so the result is cumulative
        /// through that year and uses the FC columns.
        /// </summary>
        [TzSQLQuery(@"(IsNull((SELECT SUM(debitAmountFC - creditAmountFC) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID)]                                                                              invoice_ConfirmedBalanceFC = 85,
        /// <summary>
        /// Adds the unconfirmed debit and credit columns of InvoiceBalance to the confirmed ones
        /// before applying the same role sign and total. A pending payment therefore already
        /// reduces this value, while it leaves invoice_ConfirmedBalance unchanged.
        /// </summary>
        [TzSQLQuery(@"(IsNull((SELECT SUM(notConfirmedDebitAmount - notConfirmedCreditAmount + debitAmount - creditAmount) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE  clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID)]                                                                              invoice_NotConfirmedBalance = 86,
        /// <summary>
        /// Foreign-currency form of invoice_NotConfirmedBalance, over the FC columns and
        /// totalAmountFC.
        /// </summary>
        [TzSQLQuery(@"(IsNull((SELECT SUM(notConfirmedDebitAmountFC - notConfirmedCreditAmountFC + debitAmountFC - creditAmountFC) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID)]                                                                              invoice_NotConfirmedBalanceFC = 87,
        /// <summary>
        /// Sums the invoice's postings from other transactions (transactionFID != invoiceFID),
        /// signed +1 for debit and -1 for credit by isDebit*2-1. It counts only transactions that
        /// are confirmed, not deleted and dated on or before the ? date. Postings of types 4, 5, 7
        /// and 8 add 0. The total is folded in with the same role sign as the confirmed balance, so
        /// with no matching postings the result equals totalAmount for role 2 or role 3. The outer
        /// IsNull returns 0 when the total itself is NULL.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.discountDate)]                                                                              invoice_CustomBalance = 88,
        /// <summary>
        /// Foreign-currency form of invoice_CustomBalance, over fcAmount and totalAmountFC with the
        /// same posting-type and transaction filters.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM  [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0  AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.discountDate)]                                                                              invoice_CustomBalanceFC = 89,
        /// <summary>
        /// Same as invoice_CustomBalance, except that postings of type 1 are also left out of the
        /// sum, together with types 4, 5, 7 and 8.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 1  THEN 0 WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.discountDate)]                                                                              invoice_CustomBalance_no_valuation = 90,
        /// <summary>
        /// Replaces the single cutoff date of invoice_CustomBalance with a range. The two markers
        /// take periodFrom and periodUntil, in that order, and both ends are inclusive. Payments
        /// dated before periodFrom are ignored here, so the result is not cumulative.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.periodFrom, TzFieldParam.periodUntil)]                                                                              invoice_PeriodBalance = 91,
        /// <summary>
        /// Foreign-currency form of invoice_PeriodBalance, over the same date range.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.periodFrom, TzFieldParam.periodUntil)]                                                                              invoice_PeriodBalanceFC = 92,
        /// <summary>
        /// Period form that also leaves out type-1 postings, as invoice_CustomBalance_no_valuation
        /// does.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 1  THEN 0 WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate >= ? AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.periodFrom, TzFieldParam.periodUntil)]                                                                              invoice_PeriodBalance_no_valuation = 93,
        /// <summary>
        /// Sums only the postings of types 4 and 5, the types that the balance members skip, from
        /// confirmed, non-deleted transactions in exactly the ? fiscal year. It multiplies by the
        /// role sign but does not subtract the total. For a role-3 invoice with one debit type-4
        /// posting of 30, the result is 30 * -1 = -30. With no such postings the result is 0.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN [Post].amount*  ([Post].isDebit * 2 -1) WHEN 5  THEN [Post].amount*  ([Post].isDebit * 2 -1) ELSE 0 END) FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].fiscalYearFID = ?) ),0) ) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.fiscalYearFID)]                                                                              invoice_NotPaidAmount = 94,

        /// <summary>
        /// Drops the isConfirmed filter, so unconfirmed but not deleted transactions count too. It
        /// also leaves out the transaction passed as currentPaymentId, so the payment being edited
        /// does not count against its own invoice. The markers take currentPaymentId first and
        /// discountDate second. There is no outer IsNull.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND [Post].transactionFID != ? AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID  AND [Tran].isDeleted = 0 AND  [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.currentPaymentId, TzFieldParam.discountDate)]                                                                              invoice_CustomNotConfirmedBalance = 95,
        /// <summary>
        /// Foreign-currency form of invoice_CustomNotConfirmedBalance, with the same
        /// currentPaymentId exclusion and the same marker order.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND [Post].transactionFID != ? AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0  AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.currentPaymentId, TzFieldParam.discountDate)]                                                                              invoice_CustomNotConfirmedBalanceFC = 96,
        /// <summary>
        /// Counts both confirmed and unconfirmed non-deleted transactions up to the ? date, like
        /// invoice_CustomNotConfirmedBalance but without excluding any current payment.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.discountDate)]                                                                              invoice_valuationBalance = 97,
        /// <summary>
        /// Foreign-currency form of invoice_valuationBalance.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isDeleted = 0 AND [Tran].docDate <= ?) ),0) - ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.discountDate)]                                                                              invoice_valuationBalanceFC = 98,

        /// <summary>
        /// Chooses which fiscal years to sum from where the invoice date falls. If the invoice is
        /// dated on or before the selected year's end, it takes the client's years that start on or
        /// before the selected year's start. If it is dated after that end, it takes the years that
        /// start after the selected year. The balances are then combined with the role sign and the
        /// total, as in the confirmed balance. All four markers take the same fiscalYearFID.
        /// </summary>
        [TzSQLQuery(@"(IsNull((SELECT SUM(debitAmount - creditAmount) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE (clientFID = [%Invoice%].clientFID AND  dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?) AND 
									                     [%Invoice%].invoiceDate <= (SELECT dateUntil 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?)) OR
									                     (dateFrom > (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?) AND 
									                     [%Invoice%].invoiceDate > (SELECT dateUntil 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?)))),0) - 
		                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID)]                                                                              invoice_AccruedBalance = 99,
        /// <summary>
        /// Foreign-currency form of invoice_AccruedBalance, using the same two-branch choice of
        /// years and four fiscalYearFID arguments.
        /// </summary>
        [TzSQLQuery(@"(IsNull((SELECT SUM(debitAmountFC - creditAmountFC) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = Invoice.invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE (dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?) AND 
									                     [%Invoice%].invoiceDate <= (SELECT dateUntil 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?)) OR
									                     (dateFrom > (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?) AND 
									                     [%Invoice%].invoiceDate > (SELECT dateUntil 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ?)))),0) - 
		                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) ", TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID)]                                                                              invoice_AccruedBalanceFC = 100,

        /// <summary>
        /// Sums only the payments dated on or before both the ? date and the invoice's own
        /// invoiceDate, using the same posting-type and confirmation filters as
        /// invoice_CustomBalance. The total is not subtracted, so the result is just sum * s. For a
        /// role-2 invoice with a 50 credit payment made before the invoice date, the result is -50
        /// * 1 = -50.
        /// </summary>
        [TzSQLQuery("IsNull(((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].amount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND [Tran].docDate <= ? AND [Tran].docDate <= [%Invoice%].invoiceDate) ),0)) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.discountDate)]                                                                              invoice_PrepayedBalance = 101,
        /// <summary>
        /// Foreign-currency form of invoice_PrepayedBalance. It has no outer IsNull.
        /// </summary>
        [TzSQLQuery("((IsNull((SELECT SUM(CASE [Post].postingTypeFID WHEN 4  THEN 0 WHEN 5  THEN 0 WHEN 7  THEN 0 WHEN 8  THEN 0 ELSE [Post].fcAmount*  ([Post].isDebit * 2 -1) END)FROM [Posting] [Post] WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID  AND EXISTS(SELECT [Tran].isConfirmed  FROM  [Transaction] [Tran] WHERE [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0  AND [Tran].docDate <= ? AND [Tran].docDate <= [%Invoice%].invoiceDate) ),0)) * ((3-[%Invoice%].personRoleFID)*2 - 1))", TzFieldParam.discountDate)]                                                                              invoice_PrepayedBalanceFC = 102,

        /// <summary>
        /// Yields 0 only when both the local and the foreign-currency confirmed balances, worked
        /// out exactly as in invoice_ConfirmedBalance and its FC form, are zero. Otherwise it
        /// yields 1. For example, a local balance of 0 with an FC remainder of 5 still yields 1.
        /// Both markers take fiscalYearFID.
        /// </summary>
        [TzSQLQuery(@"CAST ((CASE WHEN(IsNull((SELECT SUM(debitAmount - creditAmount) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE clientFID = [%Invoice%].clientFID AND  dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmount) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) = 0
                                   AND (IsNull((SELECT SUM(debitAmountFC - creditAmountFC) 
	                            FROM [InvoiceBalance] [InvBal]
	                            WHERE [InvBal].invoiceFID = [%Invoice%].invoiceID AND 
		                             [InvBal].fiscalYearFID IN (SELECT fiscalYearID 
								                              FROM FiscalYear 
								                              WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                             FROM FiscalYear 
									                                 WHERE fiscalYearID = ? ))),0) - 
		                            ([%Invoice%].totalAmountFC) * -((3-[%Invoice%].personRoleFID)*2 - 1)) * ((3-[%Invoice%].personRoleFID)*2 - 1) = 0
                                THEN 0 ELSE 1 END) AS bit)", TzFieldParam.fiscalYearFID, TzFieldParam.fiscalYearFID)]                                                                              invoice_isOpen = 103,

        /// <summary>
        /// Sums amount plus vatAmount, signed by side, for the type-5 postings of the invoice in
        /// other confirmed, non-deleted transactions. It covers the client's fiscal years up to the
        /// ? year, then applies the role sign. With no such postings the sum is NULL and the result
        /// is 0.
        /// </summary>
        [TzSQLQuery(@"IsNull(((  SELECT SUM( ([Post].amount + [Post].vatAmount) *  ([Post].isDebit * 2 -1) )
                                 FROM [Posting] [Post] 
                                 LEFT JOIN [Transaction] [Tran] ON [Tran].transactionID = [Post].transactionFID
                                 WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND [Post].postingTypeFID = 5
                                                   AND [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND 
                                                   [Tran].fiscalYearFID IN  (SELECT fiscalYearID 
								                                     FROM FiscalYear 
								                                      WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                          FROM FiscalYear 
									                          WHERE fiscalYearID = ? ))) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.fiscalYearFID)]                                                                              invoice_DiscountAmount = 104,
        /// <summary>
        /// Same cumulative, signed gross sum as invoice_DiscountAmount, for type-4 postings.
        /// </summary>
        [TzSQLQuery(@"IsNull(((  SELECT SUM( ([Post].amount + [Post].vatAmount) *  ([Post].isDebit * 2 -1) )
                                 FROM [Posting] [Post] 
                                 LEFT JOIN [Transaction] [Tran] ON [Tran].transactionID = [Post].transactionFID
                                 WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID != [Post].invoiceFID AND [Post].postingTypeFID = 4
                                                   AND [Tran].transactionID = [Post].transactionFID AND [Tran].isConfirmed = 1 AND [Tran].isDeleted = 0 AND 
                                                   [Tran].fiscalYearFID IN  (SELECT fiscalYearID 
								                                     FROM FiscalYear 
								                                      WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
									                          FROM FiscalYear 
									                          WHERE fiscalYearID = ? ))) * ((3-[%Invoice%].personRoleFID)*2 - 1)), 0)", TzFieldParam.fiscalYearFID)]                                                                              invoice_WriteOffAmount = 105,

        /// <summary>
        /// Takes the highest reminderLevel among this invoice's ReminderDetail rows, falling back
        /// to the invoice's own reminderLevel when there are none. The result is capped at the
        /// party's debtor maxReminderLevel, unless that is 0. A level of 4 with a maximum of 3
        /// gives 3, and with a maximum of 0 it gives 4. An invoice with a negative totalAmount
        /// always gives 0. With no debtor row the maximum is NULL, the != 0 test fails, and the
        /// level is returned uncapped.
        /// </summary>
        [TzSQLQuery(@" (SELECT CASE
               WHEN [%Invoice%].totalAmount < 0 THEN 0 
			   WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel 
			   ELSE [InvRemLevel].remLevel END
		FROM
				(SELECT IsNull(MAX([RemDet].reminderLevel),[%Invoice%].reminderLevel) as remLevel, MIN([DebReminder].maxReminderLevel) as maxReminderLevel  
	             FROM [ReminderDetail] [RemDet] 
	             LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID 
				 LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [%Invoice%].partyFID
	             WHERE	[RemDet].invoiceFID = [%Invoice%].invoiceID )AS [InvRemLevel]) ")]                                                                              invoice_ReminderLevel = 106,
        /// <summary>
        /// Counts the reminder details whose reminder, extended to the last minute of its valueDate
        /// (plus 1439 minutes), falls on or after a threshold. The threshold is the latest
        /// earlier-level reminder of the invoice, or the due date if there is none, plus the fee
        /// days for that reminder level. With 10 fee days, a reminder dated 10 days after the due
        /// date counts and one dated 9 days after does not. A missing fee row makes DATEADD NULL,
        /// so that detail is not counted. The count is added to the invoice's reminderLevel and
        /// then capped as in invoice_ReminderLevel.
        /// </summary>
        [TzSQLQuery(@"(SELECT CASE
                        WHEN [%Invoice%].totalAmount < 0 THEN 0 
						WHEN [InvRemLevel].maxReminderLevel != 0 AND [InvRemLevel].remLevel > [InvRemLevel].maxReminderLevel THEN [InvRemLevel].maxReminderLevel 
						ELSE [InvRemLevel].remLevel END
					  FROM
					    (SELECT COUNT(*) + [%Invoice%].reminderLevel as remLevel,MIN([DebReminder].maxReminderLevel) as maxReminderLevel  
	                    FROM [ReminderDetail] [RemDet] 
	                    LEFT JOIN [Reminder] [Rem] ON RemDet.reminderFID = [Rem].reminderID 
						LEFT JOIN [Debtor] [DebReminder] ON [DebReminder].partyFID = [%Invoice%].partyFID
	                    LEFT JOIN [ReminderFee] [RemFee] ON [RemFee].dayOrder = [Rem].reminderLevel AND [RemFee].clientFID = [Invoice].clientFID		
	                    WHERE	[RemDet].invoiceFID = [%Invoice%].invoiceID AND 
			                DATEADD(d,[RemFee].days,IsNull((
                                    SELECT Max(R.valueDate) 
		                            FROM ReminderDetail RD 
		                            LEFT JOIN Reminder R ON R.reminderID = RD.reminderFID
		                            WHERE R.reminderLevel < [Rem].reminderLevel AND RD.invoiceFID = [RemDet].invoiceFID ), [%Invoice%].dueDate))
                                    <= DATEADD(minute, 60 * 24 - 1,[Rem].valueDate )) AS [InvRemLevel])")]                                                                              invoice_ReminderLevel_calculated = 107,
        /// <summary>
        /// Works out the days from the invoice date to the ? date and picks the discount of the
        /// pay-term line with the smallest withinDays that still covers them. With lines of 10 days
        /// at 2 and 30 days at 0, paying after 8 days picks the 10-day line and gives 2. Paying
        /// after 40 days matches no line and gives 0 through IsNull.
        /// </summary>
        [TzSQLQuery("IsNull((SELECT [PTD1].discount FROM [PayTermDetail] [PTD1] WHERE [PTD1].payTermFID = [%Invoice%].payTermFID AND [PTD1].withinDays = (  SELECT Min([PayDet1].withinDays)  FROM [PayTermDetail] [PayDet1] WHERE [PayDet1].payTermFID = [%Invoice%].payTermFID  AND DateDiff(d, [%Invoice%].invoiceDate, ?) <= [PayDet1].withinDays )),0)", TzFieldParam.discountDate)] invoice_DiscountPrecent = 108,
        /// <summary>
        /// Follows the invoice's pay method to its bank account and then to that bank account's
        /// ledger accountFID. It yields -1 when the method has no bank account or the bank account
        /// is not found.
        /// </summary>
        [TzSQLQuery("IsNull((SELECT [BA].accountFID FROM [BankAccount] [BA] WHERE [BA].bankAccountID = (SELECT [PM].bankAccountFID FROM [PayMethod] [PM] WHERE [PM].payMethodID = [%Invoice%].payMethodFID)), -1)")]                                                                              invoice_PaymentAccount = 109,

        /// <summary>
        /// Returns the docDate of the invoice's InvoiceBalance transaction with the highest docNum,
        /// over the client's fiscal years up to the ? year. It is NULL when there are none, since
        /// there is no IsNull.
        /// </summary>
        [TzSQLQuery(@"(SELECT TOP 1  T.docDate 
					 FROM InvoiceBalance InvBal 
					 LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID 
					 WHERE InvBal.invoiceFID = [%Invoice%].invoiceID 
						AND InvBal.fiscalYearFID IN (SELECT fiscalYearID 
													  FROM FiscalYear 
													  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
																 FROM FiscalYear 
																 WHERE fiscalYearID = ? ))
					 ORDER BY docNum DESC )", TzFieldParam.fiscalYearFID)]                                                                              invoice_inPaymentDate = 110,
        /// <summary>
        /// Latest payment date on or before the ? date, taken from non-deleted transactions other
        /// than the invoice's own. Confirmation is not required. With no payment it returns
        /// '99991231', the last representable date, so these invoices compare later than any real
        /// date.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT MAX(PaymentTransaction.docDate) 
		   FROM Posting PaymentPosting
		   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID
		   WHERE PaymentTransaction.isDeleted = 0 AND PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID),'99991231')", TzFieldParam.discountDate)] invoice_inPaymentCustomDate = 111,
        /// <summary>
        /// Same lookup as invoice_inPaymentCustomDate, but it returns NULL instead of '99991231'
        /// when no payment matches.
        /// </summary>
        [TzSQLQuery(@"(SELECT MAX(PaymentTransaction.docDate) 
		   FROM Posting PaymentPosting
		   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID
		   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID)", TzFieldParam.discountDate)]                                                                              invoice_inPaymentCustomDateNull = 112,

        /// <summary>
        /// Same lookup as invoice_inPaymentCustomDate, capped at periodUntil. Its fallback is 0,
        /// which SQL Server converts to 1900-01-01 for a datetime result.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT MAX(PaymentTransaction.docDate) 
		   FROM Posting PaymentPosting
		   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID
		   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.docDate <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID),0)", TzFieldParam.periodUntil)]                                                                              invoice_inPaymentPeriodCustomDate = 113,

        /// <summary>
        /// Latest docDate among all the invoice's InvoiceBalance rows with non-deleted
        /// transactions, with no fiscal-year or date cutoff. The WHERE test on T.isDeleted also
        /// drops balance rows whose transaction is missing. The fallback is 0, which SQL Server
        /// converts to 1900-01-01.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT MAX ( T.docDate )
					 FROM InvoiceBalance InvBal 
					 LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID
					 WHERE InvBal.invoiceFID = [%Invoice%].invoiceID  AND T.isDeleted = 0), 0)")]                                                                              invoice_MaxPaymentDate = 114,

        /// <summary>
        /// Returns the ID of the most recent payment by docDate among non-deleted transactions of
        /// type 4 other than the invoice itself, filtered on fiscalYearFID &lt;= ?. It yields NULL
        /// when none exists.
        /// </summary>
        [TzSQLQuery(@"SELECT TOP  1 PaymentTransaction.transactionID 
		   FROM Posting PaymentPosting
		   LEFT JOIN [Transaction] PaymentTransaction ON PaymentPosting.transactionFID = PaymentTransaction.transactionID
		   WHERE PaymentTransaction.isDeleted = 0 AND  PaymentPosting.invoiceFID = [%Invoice%].invoiceID  AND PaymentTransaction.fiscalYearFID <= ? AND PaymentPosting.invoiceFID != PaymentPosting.transactionFID AND PaymentTransaction.transactionTypeFID = 4 
           ORDER BY docDate DESC", TzFieldParam.fiscalYearFID)]                                                                              invoice_inPaymentID = 115,
        /// <summary>
        /// Highest docNum among the invoice's non-deleted InvoiceBalance transactions in the
        /// client's fiscal years up to the ? year. It yields 0 when there are none.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  T.docNum 
					 FROM InvoiceBalance InvBal 
					 LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID 
					 WHERE InvBal.invoiceFID = [%Invoice%].invoiceID  AND T.isDeleted = 0
						AND InvBal.fiscalYearFID IN (SELECT fiscalYearID 
													  FROM FiscalYear 
													  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
																 FROM FiscalYear 
																 WHERE fiscalYearID = ? ))
					 ORDER BY T.docNum DESC), 0)", TzFieldParam.fiscalYearFID)]                                                                              invoice_inPaymentNum = 116,
        /// <summary>
        /// Uses the same text and argument as invoice_inPaymentNum, so the two always give the same
        /// value.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  T.docNum 
					 FROM InvoiceBalance InvBal 
					 LEFT JOIN [Transaction] T ON T.transactionID = InvBal.transactionFID 
					 WHERE InvBal.invoiceFID = [%Invoice%].invoiceID AND T.isDeleted = 0
						AND InvBal.fiscalYearFID IN (SELECT fiscalYearID 
													  FROM FiscalYear 
													  WHERE clientFID = [%Invoice%].clientFID AND dateFrom <= (SELECT dateFrom 
																 FROM FiscalYear 
																 WHERE fiscalYearID = ? ))
					 ORDER BY T.docNum DESC), 0)", TzFieldParam.fiscalYearFID)]                                                                              invoice_inPaymentRunNum = 117,
        /// <summary>
        /// Shortest withinDays of the invoice's pay term. It is NULL when the term has no detail
        /// lines.
        /// </summary>
        [TzSQLQuery(@"(SELECT MIN([PTD].withinDays) FROM [PayTermDetail] [PTD] WHERE [PTD].payTermFID = [%Invoice%].payTermFID)")]                                                                              invoice_WithinDays = 118,
        /// <summary>
        /// Longest withinDays of the pay term. It yields 0 when the term has no detail lines.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT MAX([PTD].withinDays) FROM [PayTermDetail] [PTD] WHERE [PTD].payTermFID = [%Invoice%].payTermFID),0)")]                                                                              invoice_MaxWithinDays = 119,

        /// <summary>
        /// Yields 1 when any non-deleted transaction other than the invoice's own has a posting on
        /// this invoice, whatever the transaction type or confirmation state.
        /// </summary>
        [TzSQLQuery(@"CAST((SELECT (CASE WHEN EXISTS (SELECT [Post].postingID FROM [Posting] [Post] LEFT JOIN [Transaction] ON transactionID = transactionFID WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Transaction].isDeleted = 0) THEN 1 ELSE 0 END )) as bit)")]                                                                              invoice_IsUsedInPayments = 120,
        /// <summary>
        /// Narrows invoice_IsUsedInPayments to transactions of type 4.
        /// </summary>
        [TzSQLQuery(@"CAST((SELECT (CASE WHEN EXISTS (SELECT [Post].postingID FROM [Posting] [Post] LEFT JOIN [Transaction] ON transactionID = transactionFID WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Transaction].isDeleted = 0 AND [Transaction].transactionTypeFID = 4 ) THEN 1 ELSE 0 END )) as bit)")]                                                                              invoice_IsUsedInPayments_NoValuation = 121,
        /// <summary>
        /// Counts only postings in transactions that also have a Payment row of
        /// paymentTransactionTypeFID 3, the same type that bankAccount_PaymentRun sums. The INNER
        /// JOINs drop every other posting. The result is an int, not a bit.
        /// </summary>
        [TzSQLQuery(@"(SELECT (CASE WHEN EXISTS 
                                (SELECT [Post].postingID 
			                    FROM [Posting] [Post]
			                    INNER JOIN [Payment]	[Paym] ON [Paym].paymentID = [Post].[transactionFID] AND [Paym].[paymentTransactionTypeFID]=3
                                INNER JOIN [Transaction] [Trn] ON [Trn].transactionID = [Post].[transactionFID] 
			                    WHERE [Post].invoiceFID = [%Invoice%].invoiceID AND [Post].transactionFID !=  [Post].invoiceFID AND [Trn].IsDeleted = 0) 
                            THEN 1 
                            ELSE 0 END ))")]                                                                              invoice_IsUsedInPaymentRun = 122,
        /// <summary>
        /// Reads only the invoice's own postings (invoiceFID equal to transactionFID) that have a
        /// VAT code other than -1. For a role-2 invoice it takes the posting with the lowest
        /// vatPercent, and for any other role the highest. With no such posting it falls back to
        /// the invoice's vatFID. The four members that follow use the same filter and ordering.
        /// </summary>
        [TzSQLQuery(@"IsNull((CASE [%Invoice%].personRoleFID
				 WHEN 2 THEN
					  (SELECT TOP 1 vatFID 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent ASC) 
			      ELSE
			       (SELECT TOP 1 vatFID 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent DESC) 
			      END), [%Invoice%].vatFID)")]                                                                              invoice_postingsVat_FID = 123,
        /// <summary>
        /// Returns the vatPercent of the posting chosen as in invoice_postingsVat_FID, or -1 when
        /// there is none.
        /// </summary>
        [TzSQLQuery(@"IsNull((CASE [%Invoice%].personRoleFID
				 WHEN 2 THEN
					  (SELECT TOP 1 vatPercent
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent ASC) 
			      ELSE
			       (SELECT TOP 1 vatPercent 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent DESC) 
			      END), -1)")]                                                                              invoice_postingsVat_vatPercent = 124,
        /// <summary>
        /// Returns the vatQuote of the same chosen posting, again -1 when the invoice has no VAT
        /// postings.
        /// </summary>
        [TzSQLQuery(@"IsNull((CASE [%Invoice%].personRoleFID
				 WHEN 2 THEN
					  (SELECT TOP 1 vatQuote
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent ASC) 
			      ELSE
			       (SELECT TOP 1 vatQuote 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent DESC) 
			      END), -1)")]                                                                              invoice_postingsVat_vatQuote = 125,
        /// <summary>
        /// Returns the vatAmount of the chosen posting. It falls back to 0 rather than -1, since
        /// the value is an amount.
        /// </summary>
        [TzSQLQuery(@"IsNull((CASE [%Invoice%].personRoleFID
				 WHEN 2 THEN
					  (SELECT TOP 1 vatAmount
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent ASC) 
			      ELSE
			       (SELECT TOP 1 vatAmount 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent DESC) 
			      END), 0)")]                                                                              invoice_postingsVat_vatAmount = 126,
        /// <summary>
        /// Returns the vatFcAmount of the chosen posting, with a fallback of 0.
        /// </summary>
        [TzSQLQuery(@"IsNull((CASE [%Invoice%].personRoleFID
				 WHEN 2 THEN
					  (SELECT TOP 1 vatFcAmount
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent ASC) 
			      ELSE
			       (SELECT TOP 1 vatFcAmount 
					   FROM Posting VATPosting
					   WHERE VATPosting.invoiceFID = [%Invoice%].invoiceID AND VATPosting.invoiceFID = VATPosting.transactionFID AND VATPosting.vatFID != -1
					   ORDER BY vatPercent DESC) 
			      END), 0)")]                                                                              invoice_postingsVat_vatFcAmount = 127,
        /// <summary>
        /// Yields 1 when a RecurrentPosting row references this invoice. The result is an int from
        /// the CASE.
        /// </summary>
        [TzSQLQuery(@"(CASE WHEN EXISTS (SELECT recurrentPostingID FROM RecurrentPosting WHERE RecurrentPosting.invoiceFID = [%Invoice%].invoiceID) THEN 1 ELSE 0 END)")]                                                                              invoice_hasAccrual = 128,
        /// <summary>
        /// Yields 1 when a non-deleted transaction other than the invoice's own posts to it with a
        /// local amount but an fcAmount of 0. Postings that carry any foreign-currency amount do
        /// not count.
        /// </summary>
        [TzSQLQuery(@"(CASE WHEN EXISTS (SELECT postingID FROM Posting P LEFT JOIN [Transaction] T ON P.transactionFID = T.transactionID WHERE P.invoiceFID = [%Invoice%].invoiceID AND P.transactionFID != [%Invoice%].invoiceID AND T.isDeleted = 0 AND P.fcAmount = 0 AND P.amount != 0) THEN 1 ELSE 0 END)")]                                                                              invoice_hasValuation = 129,

        // 10 Posting
        [TzSQLQuery(@"(CASE WHEN (EXISTS(SELECT recurrentPostingID FROM RecurrentPosting WHERE RecurrentPosting.invoiceFID = [%Posting%].transactionFID)) THEN 1 ELSE 0 END)")]                                                                              posting_hasAccrual = 130,

        /// <summary>
        /// TOP 1 1 returns 1 as soon as a TransactionLink row names the posting's transaction as
        /// the linked side. No row gives NULL, which IsNull turns into 0.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 1 FROM TransactionLink TL  WHERE TL.linkedTransactionFID = [%Posting%].transactionFID), 0) ")]                                                                              posting_isLinked = 131,

        /// <summary>
        /// Mirror of posting_isLinked: it tests whether the posting's transaction is the origin
        /// side of any link.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 1 FROM TransactionLink TL  WHERE TL.originTransactionFID = [%Posting%].transactionFID), 0) ")]                                                                              posting_isOrigin = 132,

        /// <summary>
        /// Returns the docDate of the origin transaction of a link where this posting's transaction
        /// is the linked side. It yields 0, read as 1900-01-01 for a datetime, when there is no
        /// link.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 docDate 
                               FROM TransactionLink TL  
                               LEFT JOIN [Transaction] OrTran ON OrTran.transactionID = TL.originTransactionFID
                               WHERE TL.linkedTransactionFID = [%Posting%].transactionFID), 0) ")]                                                                              posting_orginDate = 133,

        /// <summary>
        /// Returns the paymentTransactionTypeFID of the Payment row sharing the posting's
        /// transaction ID, or -1 when the transaction is not a payment.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 paymentTransactionTypeFID 
                               FROM Payment PayTrn 
                               WHERE PayTrn.paymentID = [%Posting%].transactionFID), -1) ")]                                                                              posting_paymentTransactionTypeFID = 134,

        //Reminder
        [TzSQLQuery(@"(SELECT MAX([Rem].reminderDate) FROM [Reminder] [Rem] WHERE [Rem].reminderID IN (SELECT [RemDet].reminderFID FROM [ReminderDetail] [RemDet] WHERE [RemDet].invoiceFID = [%Invoice%].invoiceID))")]                                                                              invoice_LastReminderDate = 135,

        //Payment
        [TzSQLQuery(@"(SELECT COUNT( DISTINCT CONVERT(varchar(36), [Post].invoiceFID)) FROM [Posting] [Post] WHERE NOT([Post].invoiceFID = '00000000-0000-0000-0000-000000000000') AND [Post].transactionFID = [%Payment%].paymentID)")]                                                                              payment_InvoiceCount = 136,

        //PaymentRun
        [TzSQLQuery(@" IsNull((SELECT TOP 1 (CASE WHEN POD.[state] = 4 THEN 0 ELSE 1 END)
          FROM PaymentOrderDetail POD
          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID
          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), 0)")]                                                                              paymentRun_isAccepted = 137,
        /// <summary>
        /// Takes the state of the payment run's detail in the most recently created payment order.
        /// A run with no details yields -2 if it is marked as sent and -1 otherwise. This keeps
        /// those two cases apart from any stored state.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 POD.[state] 
          FROM PaymentOrderDetail POD
          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID
          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), (CASE WHEN [%PaymentRun%].isSent = 1 THEN -2 ELSE -1 END))")]                                                                              paymentRun_latestState = 138,
        /// <summary>
        /// Checks the detail in the newest payment order: any state other than -1 counts as sent,
        /// and a state of -1 defers to the run's own isSent. A run with no details also uses
        /// isSent. The cast makes the result a bit.
        /// </summary>
        [TzSQLQuery(@"CAST( IsNull((SELECT TOP 1 (CASE WHEN POD.[state]  ! = -1  THEN 1 ELSE [%PaymentRun%].isSent END) 
          FROM PaymentOrderDetail POD
          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID
          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), [%PaymentRun%].isSent) AS BIT)")]                                                                              paymentRun_latestisSent = 139,
        /// <summary>
        /// Returns the sendDate of the detail in the newest payment order. It falls back to the
        /// run's own sentDate when there is no detail or that sendDate is NULL.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1  POD.sendDate
          FROM PaymentOrderDetail POD
          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID
          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), [%PaymentRun%].sentDate)")]                                                                              paymentRun_latestSentDate = 140,
        /// <summary>
        /// Returns the bank message of the detail in the newest payment order, or an empty string
        /// when there is none.
        /// </summary>
        [TzSQLQuery(@" IsNull((SELECT TOP 1 POD.bankMessage 
          FROM PaymentOrderDetail POD
          LEFT JOIN PaymentOrder PODOrder ON POD.paymentOrderFID = PODOrder.paymentOrderID
          WHERE POD.paymentRunFID = [%PaymentRun%].paymentRunID ORDER BY PODOrder.creationDate DESC), '')")]                                                                              paymentRun_latestBankMessage = 141,

        //PaymentOrder
        [TzSQLQuery(@"SELECT  COUNT(DISTINCT invoiceFID) FROM [Posting] [Post] WHERE [Post].invoiceFID != '00000000-0000-0000-0000-000000000000' AND [Post].transactionFID IN (SELECT paymentRunFID FROM [PaymentOrderDetail] [Pod] WHERE [Pod].paymentOrderFID = [%PaymentOrder%].paymentOrderID)")]                                                                              paymentOrder_InvoiceCount = 142,
        /// <summary>
        /// Sums the amounts of the payments that this order's details point at through
        /// paymentRunFID. It is NULL when the order has no details, since there is no IsNull.
        /// </summary>
        [TzSQLQuery(@"SELECT SUM([PorPayment].amount) FROM [Payment] [PorPayment] WHERE [PorPayment].paymentID IN (SELECT paymentRunFID FROM [PaymentOrderDetail] [Pod] WHERE [Pod].paymentOrderFID = [%PaymentOrder%].paymentOrderID)")]                                                                              paymentOrder_totalAmount = 143,
        /// <summary>
        /// Yields 1 only when the order itself is not in state 4 and at least one of its details is
        /// neither in state 4 nor backed by a confirmed transaction. In state 4, or once every
        /// remaining detail is confirmed, it yields 0.
        /// </summary>
        [TzSQLQuery(@"(CASE 
                        WHEN
                            ([%PaymentOrder%].[state] != 4 AND(SELECT COUNT(*)
                            FROM PaymentOrderDetail POD
                            LEFT JOIN[Transaction] PODT ON  PODT.transactionID = POD.paymentRunFID
                            WHERE POD.paymentOrderFID = [%PaymentOrder%].paymentOrderID AND PODT.isConfirmed = 0 AND POD.[state] != 4) > 0) 
                        THEN 1
                        ELSE 0 END)")]                                                                              paymentOrder_isPending = 144,

        //Reminder
        [TzSQLQuery("(SELECT TOP 1 (CASE WHEN RTRIM([Rem_Per].salutation) = '' THEN (SELECT [Per].salutation FROM [Person] [Per] WHERE [Per].partyFID = [%Reminder%].partyFID AND [Per].personRoleFID = 1) ELSE [Rem_Per].salutation END) FROM [Person] [Rem_Per] WHERE [Rem_Per].partyFID = [%Reminder%].partyFID AND [Rem_Per].personRoleFID = 2)")]                                                             reminderSalutation = 145,

        //FollowingCostCenter
        [TzSQLQuery(@"IsNull((SELECT CostCenter.code 
			FROM Posting CCP
			LEFT JOIN CostCenter ON costCenterID = CCP.costCenterFID
			WHERE CCP.transactionFID = Posting.transactionFID AND CCP.postingTypeFID = 8 AND  CCP.postingIndex = Posting.postingIndex+1), '')")]                                                                              posting_FollowingCostCenter = 146,

        /// <summary>
        /// Yields 1 when the posting's transaction is either a payment run listed in
        /// PaymentOrderDetail or a transaction with a BankLink row. Either link alone is enough.
        /// </summary>
        [TzSQLQuery(@"(CASE 
                      WHEN 
                          EXISTS(SELECT paymentOrderDetailID FROM PaymentOrderDetail  WHERE PaymentOrderDetail.paymentRunFID = [%Posting%].transactionFID) 
                          OR
	                      EXISTS(SELECT bankLinkID FROM BankLink WHERE BankLink.transactionFID = [%Posting%].transactionFID) 
	                    THEN 1
                        ELSE 0 END)")]                                                                              posting_bankLinked = 147,

        //Reminder
        [TzSQLQuery(@"(CASE WHEN
		(SELECT COUNT(*)
		 FROM [ReminderFee] [RemMaxRemFee]
		 LEFT JOIN [Currency] [RemMaxCurr] ON [RemMaxCurr].currencyID = [%Reminder%].currencyFID
		 WHERE [RemMaxRemFee].clientFID = [RemMaxCurr].clientFID) < reminderLevel 
         THEN 1
         ELSE 0 END)")]                                                                              reminder_isMaxReminder = 148,

        /// <summary>
        /// Unlike most members, this and the lookups that follow select a column that can return
        /// several rows, here every tree item ID with the given type and accounting area. The
        /// markers take type first and accAreaFID second.
        /// </summary>
        [TzSQLQuery("(SELECT [CTV].coaTreeViewID FROM [CoaTreeView] [CTV] WHERE [CTV].type = ? AND [CTV].accAreaFID = ?)", TzFieldParam.type, TzFieldParam.accAreaFID)]                                                                              ctvIDs_byTypeAndAccAreaID = 149,
        /// <summary>
        /// Returns the accounts of the type-1 items in the accounting area within the client's
        /// master chart (isMaster = 1). The markers take accAreaFID and then clientFID. If the
        /// client has more than one master chart, the inner scalar subquery fails in SQL Server.
        /// </summary>
        [TzSQLQuery("(SELECT [CTV].accountFID FROM [CoaTreeView] [CTV] WHERE [CTV].type = 1 AND [CTV].accAreaFID = ? AND [CTV].coaFID = (SELECT [CTV_COA].coaID FROM [COA] [CTV_COA] WHERE [CTV_COA].isMaster = 1 AND [CTV_COA].clientFID = ?))", TzFieldParam.accAreaFID, TzFieldParam.clientFID)]                                                                              accountIDs_byAccAreaIDandClientID = 150,
        /// <summary>
        /// Returns every clientFID that the user is attached to through UserClient, possibly
        /// several rows.
        /// </summary>
        [TzSQLQuery("(SELECT [UC].clientFID FROM [UserClient] [UC] WHERE [UC].userFID = ?)", TzFieldParam.userFID)]                                                                              clientIDs_byUserFID = 151,
        /// <summary>
        /// Returns every user ID in the ? user group.
        /// </summary>
        [TzSQLQuery("(SELECT [UA].userID FROM [UserAccount] [UA] WHERE [UA].userGroupFID = ?)", TzFieldParam.userGroupFID)]                                                                              userIDs_byUserGroupFID = 152,
        /// <summary>
        /// Returns every user sharing the ? user's licenseName, including that user. A NULL
        /// licenseName matches nobody, since = NULL is never true.
        /// </summary>
        [TzSQLQuery("(SELECT [UA].userID FROM [UserAccount] [UA] WHERE [UA].licenseName = (SELECT [UA1].licenseName FROM [UserAccount] [UA1] WHERE [UA1].userID =?))", TzFieldParam.userFID)]                                                                              userIDs_withSameLicense = 153,
        /// <summary>
        /// Returns the default currency of the ? client. It is NULL when the client has no
        /// IsDefault row, because this variant has no -1 fallback.
        /// </summary>
        [TzSQLQuery("(SELECT [IsDef].defCurrencyFID FROM [IsDefault] [IsDef] WHERE [IsDef].clientFID = ?)", TzFieldParam.clientFID)]                                                                              defCurrencyID_byClientID = 154,
        /// <summary>
        /// Width of a location group as stopNum minus startNum, so a group from 100 to 199 gives
        /// 99, not 100.
        /// </summary>
        [TzSQLQuery("[%LocTreeItem%].stopNum - [%LocTreeItem%].startNum")]                                                                              locGroupSize = 155,
        /// <summary>
        /// Latest loginTime of the user across all clients. A user who never logged in gets
        /// '17530101', the earliest SQL Server datetime, so such users sort before every real
        /// login.
        /// </summary>
        [TzSQLQuery("ISNULL((SELECT MAX([UC].loginTime) FROM [UserClient] [UC] WHERE [UC].userFID = [%UserAccount%].userID), '17530101')")]                                                                              userLastLogin = 156,

        //Client
        [TzSQLQuery(@"CAST((CASE WHEN LEN([%Client%].passKey) = 0 THEN 0 ELSE 1 END) AS bit)")]                                                                              isClientPasswordProtected = 157,

        /// <summary>
        /// Reads one per-user flag from UserClient for this client and the ? user. TOP 1 keeps the
        /// subquery scalar when several rows match, and 0 is returned when the user has no
        /// UserClient row for the client. The flag members that follow have the same shape and
        /// differ only in the column they read.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useTordaVo
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useTordaVo = 158,

        /// <summary>
        /// Same per-user flag lookup, reading useDMSViewer, with 0 when the user is not attached to
        /// the client.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useDMSViewer
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useDMSViewer = 159,

        /// <summary>
        /// Same flag lookup for another UserClient column, with the same 0 fallback.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useObbenixArchive
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useObbenixArchive = 160,

        /// <summary>
        /// Reads useDMS the same way. Note that userClient_isDMSUsed below does not consult this
        /// column.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useDMS
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useDMS = 161,

        /// <summary>
        /// Yields 1 when the client's dmsProvider is non-zero or any of three per-user flags is 1:
        /// useTordaVo, useEInvoice and useDMSViewer. All three markers take the same userFID. A
        /// user with no UserClient row for the client falls back to 0 on each flag, so only
        /// dmsProvider can then make it 1.
        /// </summary>
        [TzSQLQuery(@"CASE 
		                WHEN 
                            [%Client%].dmsProvider != 0 OR
                            IsNull((SELECT TOP 1  UC.useTordaVo
					                 FROM UserClient UC
					                 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0) = 1 OR 
			                 IsNull((SELECT TOP 1  UC.useEInvoice
					                 FROM UserClient UC
					                 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0) = 1 OR 
			                 IsNull((SELECT TOP 1  UC.useDMSViewer
					                 FROM UserClient UC
					                 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0) = 1  THEN 1
		                     ELSE  0 END", TzFieldParam.userFID, TzFieldParam.userFID, TzFieldParam.userFID)]                                                                              userClient_isDMSUsed = 162,

        /// <summary>
        /// Reads useEInvoice for the client and the ? user. It is the same column that
        /// userClient_isDMSUsed checks.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useEInvoice
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useEInvoice = 163,
        /// <summary>
        /// Same per-user flag pattern, reading the last UserClient column in this group, with a
        /// fallback of 0.
        /// </summary>
        [TzSQLQuery(@"IsNull((SELECT TOP 1  UC.useDocuWare
					 FROM UserClient UC
					 WHERE UC.clientFID = [%Client%].clientID AND UC.userFID = ?), 0)", TzFieldParam.userFID)]                                                                              userClient_useDocuWare = 164,

        /// <summary>
        /// Yields 1 when the transaction has its own document or when an Invoice with the same ID
        /// has one. Either source alone is enough.
        /// </summary>
        [TzSQLQuery(@"CAST((SELECT (CASE WHEN [%Transaction%].hasDocument = 1 OR 
						 EXISTS(SELECT [%Transaction%].hasDocument 
									 FROM Invoice Idoc 
									 WHERE [%Transaction%].transactionID = Idoc.invoiceID AND Idoc.hasDocument = 1) THEN 1  ELSE 0 END )) as bit)")]                                                                              transaction_HasAnyDocument = 165,

        /// <summary>
        /// Counts the recurrent transaction's generated transactions that fall in the same year and
        /// month as the ? executionDate. When dailyRounding is not 0 the day must match as well.
        /// With an execution date on the 15th and one link dated the 3rd of that month, the result
        /// is 1 when dailyRounding is 0 and 0 otherwise. The count is cast to bit.
        /// </summary>
        [TzSQLQuery(@"CAST((SELECT COUNT(*)
		              FROM RecurrentTransactionLink 
		              LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID
		              WHERE recurrentTransactionFID = recurrentTransactionID AND YEAR([Transaction].docDate) = YEAR(?) 
				            AND MONTH([Transaction].docDate) = MONTH(?)
				            AND (?=0 OR DAY([Transaction].docDate) = DAY(?))) as bit)", TzFieldParam.executionDate, TzFieldParam.executionDate, TzFieldParam.dailyRounding, TzFieldParam.executionDate)]                                                                              recurrent_Executed = 166,
        /// <summary>
        /// Yields 1 when the recurrent transaction has ever generated any linked transaction,
        /// regardless of date.
        /// </summary>
        [TzSQLQuery(@"CAST((SELECT COUNT(*)
		              FROM RecurrentTransactionLink 
		              LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID
		              WHERE recurrentTransactionFID = recurrentTransactionID) as bit)")]                                                                              recurrent_Generated = 167,
        /// <summary>
        /// Counts the debtor (role 2) and creditor (role 3) invoices behind the recurrent postings.
        /// Any debtor invoice gives 2, otherwise any creditor invoice gives 3, and otherwise 1. One
        /// debtor and two creditor invoices give 2, because debtors are checked first. With no
        /// postings the sums are NULL, both tests fail, and the result is 1.
        /// </summary>
        [TzSQLQuery(@"(SELECT (CASE WHEN T.debtorInvocies > 0 THEN 2
		              WHEN T.creditorInvoices > 0 THEN 3
					  ELSE 1 END)
		FROM
		(SELECT SUM(CASE WHEN personRoleFID = 2 THEN 1 ELSE 0 END) as debtorInvocies, SUM(CASE WHEN personRoleFID = 3 THEN 1 ELSE 0 END) as creditorInvoices
		 FROM RecurrentPosting
		 LEFT JOIN Invoice ON Invoice.invoiceID = RecurrentPosting.invoiceFID
		 WHERE RecurrentPosting.recurrentTransactionFID = [%RecurrentTransaction%].recurrentTransactionID) as T)")]                                                                              recurrent_personRoleFID = 168,
        /// <summary>
        /// Latest docDate among the transactions generated from this recurrent transaction. It is
        /// NULL when none has been generated yet.
        /// </summary>
        [TzSQLQuery(@"(SELECT MAX([Transaction].docDate) FROM RecurrentTransactionLink LEFT JOIN [Transaction] ON [Transaction].transactionID = RecurrentTransactionLink.transactionFID WHERE recurrentTransactionFID = recurrentTransactionID)")]                                                                              recurrent_lastExecutionDate = 169,

        [TzSQLQuery(@"CONVERT(decimal(15,4), 0)")]                                                                              recurrent_accrualAmount = 170,
        [TzSQLQuery(@"CONVERT(decimal(15,4), 0)")]                                                                              recurrent_accrualFCAmount = 171,
    }
}
