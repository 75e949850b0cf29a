/*
 * Builds an accrual copy of a posted invoice and suggests posting texts. Both are static commands
 * on a partial transaction class that read input from the client object's data sets and write
 * result tables back to them. The accrual command loads the invoice transaction and its posting
 * lines, then turns that row into a new transaction with a fresh Guid, reference date, fiscal year
 * and number. It then rewrites every posting line to point at it, may invert accrual flags, moves
 * the line-1 row to a default account and adds the summed line amounts to that row's totals. On
 * success it exports both tables and calls GetTransactionTables and AnalizeDefNumRange. The text
 * command returns up to 100 distinct earlier posting texts that begin with the typed text.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        #region Methods
        #region Internal Methods

        /// <summary>
        /// Reads only the first row of the Accrual input table. Returns the first nonzero query
        /// error, Program_Intern_Fehler when the invoice is not found or its fiscal year does not
        /// resolve to exactly one row, and SourceDocInvoiceIsEmpty when the invoice has no posting
        /// lines.
        /// </summary>
        internal static TzCommandError bllSingleAccrual(TzNetClient TZ_CI)
        {
            TzCommandError err = 0;

            DataSet ds_in = TZ_CI.ds_in;
            DataSet ds_out = TZ_CI.ds_out;

            DataTable transactionTable = ds_in.Tables["Accrual"];

            // The direct casts need the columns to hold a Guid, DateTime and bool; a DBNull value
            // would throw InvalidCastException.
            Guid guidInvoice = (Guid)transactionTable.Rows[0]["invoiceID"];
            DateTime transactionDate = (DateTime)transactionTable.Rows[0]["date"];
            bool isUserDate = (bool)transactionTable.Rows[0]["isUserDate"];

            TzDBManager dbm = new TzDBManager(TZ_CI);

            TzDataTable OriginalInvoice_TransactionTable = null;

            // Loads the invoice by its Guid, restricted to the calling client.
            dbm.Table = TzTable.Transaction;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.Criteria.Add(TzTransactionFilter.Guid, TzSQLOperator.Equal, guidInvoice);
            dbm.Criteria.Add(TzTransactionFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            err = dbm.dbSelect(out OriginalInvoice_TransactionTable);
            if (err != 0) return err;

            if (OriginalInvoice_TransactionTable.Rows.Count == 0)
                return TzCommandError.Program_Intern_Fehler;

            // The loaded row itself becomes the accrual transaction; the fresh Guid gives the
            // exported row an identity distinct from the invoice, whose Guid stays in guidInvoice
            // for the posting query.
            TzDataRow AccrualInvoice_TransactionRow = OriginalInvoice_TransactionTable.Rows[0];
            AccrualInvoice_TransactionRow.Guid = Guid.NewGuid();

            // Number and reference date are read before they are overwritten: the number is the
            // fallback base for numbering, and the date later decides whether accrual flags are
            // inverted.
            int AccrualInvoiceNumber = AccrualInvoice_TransactionRow[TzTransactionFilter.Number].IntValue;
            DateTime OriginalInvoiceReferenceDate = AccrualInvoice_TransactionRow[TzTransactionFilter.ReferenceDate].DateValue;

            // With isUserDate the supplied date is used as is. Otherwise the last day of the
            // invoice's reference month is used, and it also overwrites transactionDate, so the
            // fiscal-year lookup and flag test below use it.
            if (isUserDate)
                AccrualInvoice_TransactionRow[TzTransactionFilter.ReferenceDate].Value = transactionDate;
            else
            {
                // First day of the month, plus one month, minus one day. A reference date on day
                // 14 of month 4 gives day 1 of month 4, then day 1 of month 5, then day 30 of
                // month 4. AddMonths rolls month 12 into the next year.
                DateTime firstDayOfNextMonth = new DateTime(OriginalInvoiceReferenceDate.Year, OriginalInvoiceReferenceDate.Month, 1);
                firstDayOfNextMonth = firstDayOfNextMonth.AddMonths(1);
                transactionDate = firstDayOfNextMonth.AddDays(-1);

                AccrualInvoice_TransactionRow[TzTransactionFilter.ReferenceDate].Value = transactionDate;
            }

            TzDataTable FiscalYearTable = null;

            // Looks for the client's fiscal year whose range contains the transaction date, with
            // both bounds inclusive.
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.ID;
            dbm.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbm.Criteria.Add(TzFiscalYearFilter.FromDate, TzSQLOperator.LowerEqual, transactionDate);
            dbm.Criteria.Add(TzFiscalYearFilter.UntilDate, TzSQLOperator.GreaterEqual, transactionDate);

            FiscalYearTable = null;
            err = dbm.dbSelect(out FiscalYearTable);
            if (err != 0) return err;

            int NewDebitorFiscalYearID = -1;

            // If no fiscal year matches, the session's current FiscalYearID is used.
            if (FiscalYearTable.Rows.Count == 0)
                NewDebitorFiscalYearID = TZ_CI.FiscalYearID;
            else
                NewDebitorFiscalYearID = FiscalYearTable.Rows[0].ID;

            // Reads the UserFiscalYearID stored on the chosen fiscal year.
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.UserFiscalYearID;
            dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Equal, NewDebitorFiscalYearID);

            FiscalYearTable = null;
            err = dbm.dbSelect(out FiscalYearTable);
            if (err != 0) return err;

            if (FiscalYearTable.Rows.Count != 1)
                return TzCommandError.Program_Intern_Fehler;

            int NewDebitorUserFiscalYearID = FiscalYearTable.Rows[0][TzFiscalYearFilter.UserFiscalYearID].IntValue;

            // If a UserFiscalYear row links the current user to that fiscal year, its ID replaces
            // the value read above; otherwise the fiscal year's own value stays.
            dbm.Table = TzTable.UserFiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzUserFiscalYearFilter.ID;
            dbm.Criteria.Add(TzUserFiscalYearFilter.UserID, TzSQLOperator.Equal, TZ_CI.UserID);
            dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalYearID, TzSQLOperator.Equal, NewDebitorFiscalYearID);

            TzDataTable UserFiscalYearTable = null;
            err = dbm.dbSelect(out UserFiscalYearTable);
            if (err != 0) return err;

            if (UserFiscalYearTable.Rows.Count > 0)
                NewDebitorUserFiscalYearID = UserFiscalYearTable.Rows[0][TzUserFiscalYearFilter.ID].IntValue;

            // Reads the highest number used in the number range of this user fiscal year and
            // fiscal year.
            dbm.Table = TzTable.NumRange;
            dbm.SelFlt = dbm.SelFlt.Empty | TzNumRangeFilter.MaxNumberUsed;
            dbm.Criteria.Add(TzNumRangeFilter.UserFiscalYearID, TzSQLOperator.Equal, NewDebitorUserFiscalYearID);
            dbm.Criteria.Add(TzNumRangeFilter.FiscalYearID, TzSQLOperator.Equal, NewDebitorFiscalYearID);

            TzDataTable NumRangeTable = null;
            err = dbm.dbSelect(out NumRangeTable);
            if (err != 0) return err;

            int newMaxNumberUsed = -1;

            // Without a number range, the user-fiscal-year reference becomes -1 and
            // newMaxNumberUsed stays -1, so the new number is the invoice's own number plus one.
            // Otherwise it is the range maximum plus one: a maximum of 41 gives 42, while no range
            // and invoice 17 gives 18.
            if (NumRangeTable.Rows.Count == 0)
                NewDebitorUserFiscalYearID = -1;
            else
                newMaxNumberUsed = NumRangeTable.Rows[0][TzNumRangeFilter.MaxNumberUsed].IntValue;

            // Setzen der neuen Nummer
            AccrualInvoice_TransactionRow[TzTransactionFilter.Number].Value = (newMaxNumberUsed == -1 ? AccrualInvoiceNumber + 1 : newMaxNumberUsed + 1);
            AccrualInvoice_TransactionRow[TzTransactionFilter.StatusFID].Value = 2; // Status = Buchung
            AccrualInvoice_TransactionRow[TzTransactionFrnFilter.State].Value = 2; // Status = gebucht
            // These are the references resolved above, including -1 for the user fiscal year when
            // no number range was found.
            AccrualInvoice_TransactionRow[TzTransactionFilter.FiscalYearFID].Value = NewDebitorFiscalYearID;
            AccrualInvoice_TransactionRow[TzTransactionFrnFilter.UserFiscalYear].Value = NewDebitorUserFiscalYearID;

            TzDataTable InvoicePostingLinesTable = null;

            // Loads every posting line of the original invoice in ascending LineNumber order. The
            // loop below relies on this order to reach the line-1 row before any row compares
            // against it.
            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.Empty
                    | TzPostingFilter.ID
                    | TzPostingFilter.AccountFID
                    | TzPostingFilter.ContraPostingFID
                    | TzPostingFilter.DocType
                    | TzPostingFilter.VATAmount
                    | TzPostingFilter.CreditTotal
                    | TzPostingFilter.DebitTotal
                    | TzPostingFilter.ToLocalCurrencyRate
                    | TzPostingFilter.ClosingAmount
                    | TzPostingFilter.DebitAmount
                    | TzPostingFilter.CreditAmount
                    | TzPostingFilter.Text
                    | TzPostingFilter.IsOutstandingItem
                    | TzPostingFilter.TransactionFID
                    | TzPostingFilter.LocalAmount
                    | TzPostingFilter.DocLineNumber
                    | TzPostingFilter.DocNumber
                    | TzPostingFilter.RoundingDifference
                    | TzPostingFilter.AccrualFlag
                    | TzPostingFilter.LineNumber;

            dbm.FrnFlt = dbm.FrnFlt.Empty
                    | TzPostingFrnFilter.AccountNumber
                    | TzPostingFrnFilter.AccountCurrencyIsoCode
                    | TzPostingFrnFilter.HasTransactionStatusID
                    | TzPostingFrnFilter.LocalCurrencyIsoCode
                    | TzPostingFrnFilter.CostCenterCode
                    | TzPostingFrnFilter.AccountType
                    | TzPostingFrnFilter.AccountCurrencyFID
                    | TzPostingFrnFilter.AccountVATCode
                    | TzPostingFrnFilter.CostObjectCode
                    | TzPostingFrnFilter.CostMediaCode
                    | TzPostingFrnFilter.DocNumAndTransactionNum;

            dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Equal, guidInvoice);
            dbm.Order.Add(TzPostingFilter.LineNumber);

            err = dbm.dbSelect(out InvoicePostingLinesTable);
            if (err != 0) return err;

            if (InvoicePostingLinesTable.Rows.Count == 0)
                return TzCommandError.SourceDocInvoiceIsEmpty;


            // Fetches the client's two default account IDs. Only the first returned row is read:
            // IsDefault_IDBA serves a header marked as accrual, and IsDefault_ID serves any other
            // header.
            dbm.Table = TzTable.IsDefault;
            dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.IsDefault_IDBA | TzIsDefaultFilter.IsDefault_ID;
            dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

            TzDataTable AccountDefaultsTable = null;
            err = dbm.dbSelect(out AccountDefaultsTable);
            if (err != 0) return err;

            TzDataRow transactionHeaderRow = null;
            // These collect signed line amounts across the loop and are later added to the
            // header's totals with the sides swapped.
            decimal _debit = 0;
            decimal _credit = 0;

            // ermitteln der gegenkontierungen
            foreach (TzDataRow r in InvoicePostingLinesTable.Rows)
            {
                // Gegenkonten
                if (transactionDate >= OriginalInvoiceReferenceDate)
                {
                    // When the transaction date is on or after the invoice's reference date, every
                    // line's AccrualFlag is inverted; an earlier date keeps the flags as loaded.
                    r[TzPostingFilter.AccrualFlag].Value = (!r[TzPostingFilter.AccrualFlag].BooleanValue);
                }

                // The line-1 row acts as the header. It alone gets a new Guid and a default
                // account here, and every row's sign is taken against its flag.
                if (r[TzPostingFilter.LineNumber].IntValue == 1)
                {
                    transactionHeaderRow = r;

                    // Starts as an empty Account row, so when the default ID is -1 or the account
                    // query returns nothing, the header's account fields are copied from this
                    // empty row.
                    TzDataRow AccountDefaultDataRow = new TzDataRow(TzTable.Account);

                    int new_AccountID = -1;
                    // Uses the flag after any inversion above.
                    if (r[TzPostingFilter.AccrualFlag].BooleanValue == true) // accrual
                        new_AccountID = AccountDefaultsTable.Rows[0][TzIsDefaultFilter.IsDefault_IDBA].IntValue;
                    else
                        new_AccountID = AccountDefaultsTable.Rows[0][TzIsDefaultFilter.IsDefault_ID].IntValue;

                    if (new_AccountID != -1)
                    {
                        dbm.Table = TzTable.Account;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.FrnFlt = dbm.FrnFlt.Empty
                                         | TzAccountFrnFilter.AccountNumber
                                         | TzAccountFrnFilter.AccountName
                                         | TzAccountFrnFilter.AccountCurrencyFID
                                         | TzAccountFrnFilter.AccountVATCode;

                        // The default account must belong to the calling client.
                        dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, new_AccountID);
                        dbm.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

                        TzDataTable accountTable = null;
                        err = dbm.dbSelect(out accountTable);
                        if (err != 0) return err;

                        if (accountTable.Rows.Count != 0)
                            AccountDefaultDataRow = accountTable.Rows[0];
                    }

                    r.Guid = Guid.NewGuid();
                    r[TzPostingFilter.AccountFID].Value = AccountDefaultDataRow.ID;
                    r[TzPostingFrnFilter.AccountNumber].Value = AccountDefaultDataRow[TzAccountFrnFilter.AccountNumber].StringValue;
                    r[TzPostingFrnFilter.AccountName].Value = AccountDefaultDataRow[TzAccountFrnFilter.AccountName].StringValue;
                    r[TzPostingFrnFilter.AccountType].Value = AccountDefaultDataRow[TzAccountFilter.Type].IntValue;
                    r[TzPostingFrnFilter.AccountCurrencyFID].Value = AccountDefaultDataRow[TzAccountFrnFilter.AccountCurrencyFID].StringValue;
                    r[TzPostingFrnFilter.AccountVATCode].Value = AccountDefaultDataRow[TzAccountFrnFilter.AccountVATCode].StringValue;
                }

                // Every line is re-parented to the new transaction and loses its contra-posting
                // link.
                r[TzPostingFilter.TransactionFID].Value = AccrualInvoice_TransactionRow.Guid;
                r[TzPostingFilter.ContraPostingFID].Value = Guid.Empty;

                // treat postings stornos
                if (r[TzPostingFilter.DocType].IntValue == (int)TzEnumDocType.LineStorno)
                    r[TzPostingFilter.DocType].Value = (int)TzEnumDocType.LineStorno;
                else
                    r[TzPostingFilter.DocType].Value = (int)TzEnumDocType.Transaction;

                int __debit_credit = 0;

                // Lines whose flag equals the header's count +1 and the others count -1. With the
                // header at debit 100 and a line of the opposite flag at debit 30, _debit ends at
                // 100 - 30 = 70.
                if (transactionHeaderRow[TzPostingFilter.AccrualFlag].BooleanValue == r[TzPostingFilter.AccrualFlag].BooleanValue)
                    __debit_credit = 1;
                else
                    __debit_credit = -1;

                // Only positive amounts are summed; zero and negative values are skipped.
                if (r[TzPostingFilter.DebitAmount].DecimalValue > 0)
                    _debit += __debit_credit * r[TzPostingFilter.DebitAmount].DecimalValue;
                if (r[TzPostingFilter.CreditAmount].DecimalValue > 0)
                    _credit += __debit_credit * r[TzPostingFilter.CreditAmount].DecimalValue;

                // After summing, the line amounts, local and closing amounts are cleared and the
                // document numbers are set to -1, so the returned lines keep their accounts and
                // texts but no values of their own.
                r[TzPostingFilter.DebitAmount].Value = 0;
                r[TzPostingFilter.CreditAmount].Value = 0;
                r[TzPostingFilter.DocLineNumber].Value = -1;
                r[TzPostingFilter.DocNumber].Value = -1;
                r[TzPostingFilter.LocalAmount].Value = 0;
                r[TzPostingFilter.ClosingAmount].Value = 0;
                r[TzPostingFrnFilter.AccountCurrencyIsoCode].Value = string.Empty;
                r[TzPostingFrnFilter.AccountVATName].Value = string.Empty;
            }

            // Summed debits go into the header's CreditTotal and summed credits into its
            // DebitTotal, which reverses the side. In the example above, CreditTotal grows by 70.
            transactionHeaderRow[TzPostingFilter.CreditTotal].Value = transactionHeaderRow[TzPostingFilter.CreditTotal].DecimalValue + _debit;
            transactionHeaderRow[TzPostingFilter.DebitTotal].Value = transactionHeaderRow[TzPostingFilter.DebitTotal].DecimalValue + _credit;

            // The exported transaction table and posting lines go to the output set, and the same
            // exported posting table is passed to GetTransactionTables.
            ds_out.Tables.Add(OriginalInvoice_TransactionTable.Export());

            DataTable NewInvoicePostingLinesTable = InvoicePostingLinesTable.Export();
            ds_out.Tables.Add(NewInvoicePostingLinesTable);


            // Any error stops before AnalizeDefNumRange is called; otherwise its result becomes
            // the command's result.
            err = GetTransactionTables(TZ_CI, NewInvoicePostingLinesTable, TzTransactionType.Accrual, -1);
            if (err != 0) return err;

            return AnalizeDefNumRange(TZ_CI);
        }

        /// Sucht nach erfassten Buchungstexten.
        internal static TzCommandError SelectSimilarText(TzNetClient TZ_CI)
        {
            // Prüfung der Eingabeparameter auf die Korrektheit der Werten
            TzCommandError err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Posting, 1,
                                    TzFilter.EmptyFilter | TzPostingFilter.Text | TzPostingFrnFilter.TransactionTypeFID);

            // Any error from the input check is returned before the input row is read.
            if (err != 0) return err;

            // Only the first Posting row is read. The cast needs an int value, and the text comes
            // through ToString.
            int transactionTypeFID = (int)TZ_CI.InTables["Posting"].Rows[0]["transactionTypeFID"];
            string text = TZ_CI.InTables["Posting"].Rows[0]["text"].ToString();

            TzDBManager dbm = new TzDBManager(TZ_CI);
            dbm.Table = TzTable.Posting;


            // Adds the text column to the selection, so the distinct select below collapses
            // repeated texts.
            dbm.SelFlt |= TzPostingFilter.Text;

            dbm.Criteria.Add(TzPostingFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbm.Criteria.Add(TzPostingFrnFilter.TransactionTypeFID, TzSQLOperator.Equal, transactionTypeFID);
            // Matches by prefix within the client and transaction type: the input Rent gives the
            // pattern Rent%, so only texts starting with it match.
            dbm.Criteria.Add(TzPostingFilter.Text, TzSQLOperator.Like, String.Format("{0}%", text), true);

            // Orders by newest transaction date first, and TopValue caps the result at 100 rows.
            dbm.Order.Add(TzPostingFrnFilter.HasTransactionDate, SortOrder.DESC);

            dbm.TopValue = 100;

            System.Data.DataTable output = null;
            err = dbm.dbSelectDistinct(out output);

            if (err != 0) return err;

            // The selected table is added to the output set as returned.
            TZ_CI.ds_out.Tables.Add(output);

            return TzCommandError.NoError;
        }
        #endregion
        #endregion

    }
}
