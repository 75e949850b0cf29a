/*
 * Reverses the effects of a transaction's postings and can physically remove them, and masks the
 * balances of secret accounts for users without balance access. DeletePostingsByTransactionGuid
 * reads the transaction's posting rows and the fiscal years from the document date onward. It then
 * optionally rolls account balances, result balances and posting counts per posting, adjusts or
 * removes the linked invoice balance rows, and finally deletes the posting rows when asked. A
 * single TzDBManager instance is reused for every query, so Table, SelFlt and Criteria are set
 * again before each call.
 */
using System;
using System.Data;
using JalraRex.SqlQueries;
using IxtaVik;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// Runs up to three phases, chosen by the flags: balances only when the transaction is
        /// confirmed and not physically deleted, invoice balances when it is neither a transfer
        /// posting nor physically deleted, and the row delete only when deletePhisically is true.
        /// Any failing database call returns its error at once, so earlier phases stay applied. If
        /// every call succeeds, the method returns None.
        /// </summary>
        internal static TzCommandError DeletePostingsByTransactionGuid(TzNetClient TZ_CI, int intClientID, Guid guidTransactionID, DateTime dateDocDate, bool boolIsConfirmed, int fiscalYearFID, TzTransactionType transactionType, bool deletePhisically)
        {
            // Overwritten by the first select, so SpecialError is only the starting value and is
            // never returned as-is.
            TzCommandError err = TzCommandError.SpecialError;

            #region get postings info
            DataTable dtPostingsInfo = null;
            TzDBManager dbManager = new TzDBManager(TZ_CI);
            dbManager.Table = TzTable.Posting;
            dbManager.SelFlt = TzPostingFilter.All;
            dbManager.FrnFlt = TzPostingFrnFilter.Empty;  //car26027
            // Loads every posting row belonging to this transaction and client. These rows drive
            // both later loops.
            dbManager.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Is, guidTransactionID);
            dbManager.Criteria.Add(TzPostingFrnFilter.ClientFID, TzSQLOperator.Is, intClientID);
            err = dbManager.dbSelect(out dtPostingsInfo);
            if (err != TzCommandError.None)
                return err;
            #endregion

            // Retrieve the fiscal year ID of the fiscal year containing the document date
            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = TzFiscalYearFilter.Empty | TzFiscalYearFilter.ID;
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientFID, TzSQLOperator.Is, intClientID);
            // The filter keeps fiscal years ending on or after the document date, sorted by start
            // date. With years A, B and C and a document dated in B, the rows are B then C, so row
            // 0 is the year holding the document.
            dbManager.Criteria.Add(TzFiscalYearFilter.DateTo, TzSQLOperator.GreaterOrEqualThan, dateDocDate);
            dbManager.Order.Add(TzFiscalYearFilter.DateFrom, SortOrder.Ascending);
            DataTable dtFiscalYear = null;
            err = dbManager.dbSelect(out dtFiscalYear);
            if (err != TzCommandError.None)
                return err;
            // Reads row 0 without a count check, so this line relies on at least one fiscal year
            // ending on or after the document date.
            int docFiscalYearID = Convert.ToInt32(dtFiscalYear.Rows[0]["fiscalYearID"]);
            // Covers the document's year and all later years. It serves as the balance filter for
            // accounts that are not Asset or Liability.
            string filterFiscalYearIDs = TableRowsToList(dtFiscalYear, "fiscalYearID");

            #region Update balance for each item and check whether to recalculate invoice balance
            DataTable dtAccounts = null;
            // Balances are only touched for confirmed transactions, and never when the rows are
            // about to be physically deleted.
            if (boolIsConfirmed && !deletePhisically)
            {
                TzAccountTypeEnum accountType;
                string filter = string.Empty;
                foreach (DataRow dr in dtPostingsInfo.Rows)
                {
                    // VatTotals rows are skipped here. A posting's VAT is handled through its own
                    // vatAccountFID further down.
                    if ((int)dr["postingTypeFID"] != (int)TzPostingType.VatTotals)
                    {
                        int accFID = (int)dr["accountFID"];
                        int vatFID = (int)dr["vatFID"];
                        decimal amount = (decimal)dr["amount"];
                        decimal foreignCurrencyAmount = (decimal)dr["fcAmount"];
                        bool isDebit = (bool)dr["isDebit"];
                        //считывание  accountType
                        dbManager.Table = TzTable.Account;
                        dbManager.SelFlt = TzAccountFilter.Empty | TzAccountFilter.AccountType;
                        dbManager.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Is, accFID);
                        err = dbManager.dbSelect(out dtAccounts);
                        if (err != TzCommandError.None)
                            return err;
                        // Each account ID must match exactly one account row. Zero or several rows
                        // end the method with SpecialError.
                        if (dtAccounts == null || dtAccounts.Rows.Count != 1)
                            return TzCommandError.SpecialError;
                        accountType = (TzAccountTypeEnum)(int)dtAccounts.Rows[0]["accTypeFID"];
                        //Для ГК сальдо обновляется для финансового года, для Аналитических сальдо обновляется для всех финансовых лет
                        if (accountType == TzAccountTypeEnum.Asset || accountType == TzAccountTypeEnum.Liability)
                        {
                            filter = docFiscalYearID.ToString();
                        }
                        else
                        {
                            filter = filterFiscalYearIDs;
                        }

                        err = Balance.dbUpdateBalance(TZ_CI, filter, accFID, amount, foreignCurrencyAmount, isDebit, false);
                        if (err != TzCommandError.None)
                        {
                            return err;
                        }
                        //Update Result balance
                        if (accountType == TzAccountTypeEnum.Income || accountType == TzAccountTypeEnum.Cost)
                        {
                            // Splits the amount into a debit and a credit argument by isDebit. A
                            // credit posting of 100 passes (0, 100) for the document's fiscal
                            // year.
                            err = ResultBalance.dbUpdateResultBalance(dbManager, isDebit ? amount : 0, !isDebit ? amount : 0, docFiscalYearID, false, false);
                            if (err != TzCommandError.None)
                            {
                                return err;
                            }
                        }

                        // Uses the same year filter chosen for this account's balance update just
                        // above.
                        err = Balance.dbUpdateNumberOfPostings(TZ_CI, filter, accFID, isDebit, false);
                        if (err != TzCommandError.None)
                        {
                            return err;
                        }

                        #region VAT

                        int vatAccount = (int)dr["vatAccountFID"];
                        // VAT is only processed when the posting has both a VAT code and a VAT
                        // account, and that account differs from the posting's own account.
                        // Otherwise the VAT would be booked to the same account twice.
                        if (vatFID != -1 && vatAccount != -1 && accFID != vatAccount)
                        {
                            decimal vatAmount = (decimal)dr["vatAmount"];
                            decimal vatForeignCurrencyAmount = (decimal)dr["vatFcAmount"];
                            //считывание  accountType
                            dbManager.Table = TzTable.Account;
                            dbManager.SelFlt = TzAccountFilter.Empty | TzAccountFilter.AccountType;
                            dbManager.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Is, vatAccount);
                            err = dbManager.dbSelect(out dtAccounts);
                            if (err != TzCommandError.None)
                                return err;
                            if (dtAccounts == null || dtAccounts.Rows.Count != 1)
                                return TzCommandError.SpecialError;
                            accountType = (TzAccountTypeEnum)(int)dtAccounts.Rows[0]["accTypeFID"];
                            //Для ГК сальдо обновляется для финансового года, для Аналитических сальдо обновляется для всех финансовых лет
                            if (accountType == TzAccountTypeEnum.Asset || accountType == TzAccountTypeEnum.Liability)
                            {
                                filter = docFiscalYearID.ToString();
                            }
                            else
                            {
                                filter = filterFiscalYearIDs;
                            }

                            // Repeats the account steps for the VAT account, using vatAmount and
                            // vatFcAmount and the posting's debit/credit side.
                            err = Balance.dbUpdateBalance(TZ_CI, filter, vatAccount, vatAmount, vatForeignCurrencyAmount, isDebit, false);
                            if (err != TzCommandError.None)
                            {
                                return err;
                            }
                            //Update Result balance
                            if (accountType == TzAccountTypeEnum.Income || accountType == TzAccountTypeEnum.Cost)
                            {
                                err = ResultBalance.dbUpdateResultBalance(dbManager, isDebit ? vatAmount : 0, !isDebit ? vatAmount : 0, docFiscalYearID, false, false);
                                if (err != TzCommandError.None)
                                {
                                    return err;
                                }
                            }

                            err = Balance.dbUpdateNumberOfPostings(TZ_CI, filter, vatAccount, isDebit, false);
                            if (err != TzCommandError.None)
                            {
                                return err;
                            }
                        }
                        #endregion
                    }
                }

            }
            #endregion

            // This step runs for confirmed and unconfirmed transactions alike. boolIsConfirmed
            // only picks which invoice balance columns are reduced.
            if (transactionType != TzTransactionType.TransferPosting && !deletePhisically)
            {
                foreach (DataRow row in dtPostingsInfo.Rows)
                {
                    TzDataRow tzDataRow = new TzDataRow(row);
                    //Invoice, balance
                    //car 26027
                    if (tzDataRow[TzPostingFilter.RelatedInvoiceFID].GuidValue != Guid.Empty && tzDataRow[TzPostingFilter.TransactionFID].GuidValue != tzDataRow[TzPostingFilter.RelatedInvoiceFID].GuidValue &&
                        tzDataRow[TzPostingFilter.PostingTypeFID].IntValue != (int)TzPostingType.TransferSettlement &&
                        tzDataRow[TzPostingFilter.PostingTypeFID].IntValue != (int)TzPostingType.Difference &&
                        tzDataRow[TzPostingFilter.PostingTypeFID].IntValue != (int)TzPostingType.ExchangeDifferenceSettlement &&
                        tzDataRow[TzPostingFilter.PostingTypeFID].IntValue != (int)TzPostingType.VatTotals)
                    {
                        TzDataTable dtInvoiceInfo = null;
                        dbManager.Table = TzTable.InvoiceBalance;
                        dbManager.SelFlt = TzInvoiceBalanceFilter.All;
                        dbManager.Criteria.Add(TzInvoiceBalanceFilter.InvoiceFID, TzSQLOperator.Is, tzDataRow[TzPostingFilter.RelatedInvoiceFID].GuidValue);
                        // The invoice balance is looked up in the fiscalYearFID argument, not in
                        // docFiscalYearID computed above. If no row exists, the posting is
                        // skipped.
                        dbManager.Criteria.Add(TzInvoiceBalanceFilter.SourceFiscalYearFID, TzSQLOperator.Is, fiscalYearFID);
                        err = dbManager.dbSelect(out dtInvoiceInfo);
                        if (err != TzCommandError.None)
                            return err;

                        if (dtInvoiceInfo.Rows.Count > 0)
                        {
                            dbManager.Table = TzTable.InvoiceBalance;
                            dbManager.DataRow = dtInvoiceInfo.Rows[0];

                            //Прправляем остаток
                            if (tzDataRow[TzPostingFilter.InvoiceBalanceIsDebit].BooleanValue)
                            {
                                if (boolIsConfirmed)
                                {
                                    dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmBalance].Value = dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmBalance].DecimalValue - tzDataRow[TzPostingFilter.BaseAmountInvoiceCurrency].DecimalValue;
                                    dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFC].Value = dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFC].DecimalValue - tzDataRow[TzPostingFilter.AmountInvoiceCurrency].DecimalValue;
                                }
                                else
                                {
                                    dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRDR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRDR].DecimalValue - tzDataRow[TzPostingFilter.BaseAmountInvoiceCurrency].DecimalValue;
                                    dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCDR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCDR].DecimalValue - tzDataRow[TzPostingFilter.AmountInvoiceCurrency].DecimalValue;
                                }
                            }
                            else
                            {
                                if (boolIsConfirmed)
                                {
                                    dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmXCURRCR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmXCURRCR].DecimalValue - tzDataRow[TzPostingFilter.BaseAmountInvoiceCurrency].DecimalValue;
                                    dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFCCR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFCCR].DecimalValue - tzDataRow[TzPostingFilter.AmountInvoiceCurrency].DecimalValue;
                                }
                                else
                                {
                                    dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRCR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRCR].DecimalValue - tzDataRow[TzPostingFilter.BaseAmountInvoiceCurrency].DecimalValue;
                                    dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCCR].Value = dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCCR].DecimalValue - tzDataRow[TzPostingFilter.AmountInvoiceCurrency].DecimalValue;
                                }
                            }
                            // When all eight confirmed and unconfirmed, debit and credit totals
                            // reach zero, nothing remains open on the invoice and its balance row
                            // is deleted.
                            if (dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmBalance].DecimalValue == 0 && dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFC].DecimalValue == 0 &&
                                dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRDR].DecimalValue == 0 && dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCDR].DecimalValue == 0 &&
                                dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmXCURRCR].DecimalValue == 0 && dbManager.DataRow[TzInvoiceBalanceFilter.ConfirmTotalFCCR].DecimalValue == 0 &&
                                dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmXCURRCR].DecimalValue == 0 && dbManager.DataRow[TzInvoiceBalanceFilter.UnconfirmTotalFCCR].DecimalValue == 0)
                            {
                                dbManager.Criteria.Add(TzInvoiceBalanceFilter.ID, TzSQLOperator.Is,  dtInvoiceInfo.Rows[0].Guid);
                                err = dbManager.dbDelete();
                                if (err != TzCommandError.None)
                                    return err;
                            }
                            else //Пересчитываем остаток
                            {
                                // Otherwise the row is kept with its reduced totals, and
                                // InvoicePostingFID is repointed to the latest remaining posting
                                // on the invoice.
                                TzDataTable dtPostingsRelatedInvoice = null;
                                #region Для инвойса выбираем последний документ
                                dbManager.Table = TzTable.Posting;
                                // TopValue 1 with EvidenceRow descending returns only the posting
                                // with the highest evidence row.
                                dbManager.TopValue = 1;
                                dbManager.SelFlt = TzPostingFilter.Empty | TzPostingFilter.TransactionFID;
                                dbManager.Criteria.Add(TzPostingFilter.PostingTypeFID, TzSQLOperator.DifferentThan, (int)TzPostingType.TransferSettlement);
                                dbManager.Criteria.Add(TzPostingFilter.PostingTypeFID, TzSQLOperator.DifferentThan, (int)TzPostingType.ExchangeDifferenceSettlement);
                                dbManager.Criteria.Add(TzPostingFilter.PostingTypeFID, TzSQLOperator.DifferentThan, (int)TzPostingType.Difference);
                                dbManager.Criteria.Add(TzPostingFilter.RelatedInvoiceFID, TzSQLOperator.Is, dtInvoiceInfo.Rows[0][TzInvoiceBalanceFilter.InvoiceFID].GuidValue);
                                dbManager.Criteria.Add(TzPostingFrnFilter.FiscalYearFID, TzSQLOperator.Is, dtInvoiceInfo.Rows[0][TzInvoiceBalanceFilter.SourceFiscalYearFID].IntValue);
                                // Car20480
                                dbManager.Criteria.Add(TzPostingFilter.RelatedInvoiceFID, TzSQLOperator.DifferentThan, TzPostingFilter.TransactionFID); //Car20480
                                // Excludes the transaction being removed, so it cannot be picked
                                // as the invoice's latest posting.
                                dbManager.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.DifferentThan, tzDataRow[TzPostingFilter.TransactionFID].Value);
                                dbManager.Order.Add(TzPostingFrnFilter.EvidenceRow, SortOrder.Descending); //Reverse order
                                err = dbManager.dbSelect(out dtPostingsRelatedInvoice);
                                if (err != TzCommandError.None)
                                    return err;
                                #endregion

                                dbManager.Table = TzTable.InvoiceBalance;
                                // The Table was switched to Posting for the select, so the invoice
                                // balance table and row are set again before the update.
                                dbManager.DataRow = dtInvoiceInfo.Rows[0];

                                // If no other posting remains, the link is cleared to Guid.Empty
                                // instead of being left pointing at the removed transaction.
                                if (dtPostingsRelatedInvoice.Rows.Count > 0)
                                    dbManager.DataRow[TzInvoiceBalanceFilter.InvoicePostingFID].Value = dtPostingsRelatedInvoice.Rows[0][TzPostingFilter.TransactionFID].Value;
                                else
                                    dbManager.DataRow[TzInvoiceBalanceFilter.InvoicePostingFID].Value = Guid.Empty;
                                // XOR clears the ID, InvoiceFID and SourceFiscalYearFID flags from
                                // All. The update writes every other column, including the reduced
                                // totals and the new posting link.
                                dbManager.UpdFlt = TzInvoiceBalanceFilter.All ^ TzInvoiceBalanceFilter.ID ^ TzInvoiceBalanceFilter.InvoiceFID ^ TzInvoiceBalanceFilter.SourceFiscalYearFID;

                                dbManager.Criteria.Add(TzInvoiceBalanceFilter.ID, TzSQLOperator.Is, dtInvoiceInfo.Rows[0].Guid);
                                err = dbManager.dbUpdate();
                                if (err != TzCommandError.None)
                                    return err;
                            }
                        }
                    }
                }
            }

            // A physical delete skips both earlier phases and removes every posting row of the
            // transaction. It returns that delete's result.
            if (deletePhisically)
            {
                dbManager.Table = TzTable.Posting;
                dbManager.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Is, guidTransactionID);
                err = dbManager.dbDelete();
                return err;
            }
            // Every failure has already returned, so None is returned here.
            return err;
        }

        // GetAccountTable (fünf Überladungen) steht im Build in JalraRex/OnAT.Accounts.cs (dorthin verschoben)

        /// <summary>
        /// Zeroes the balances of secret accounts the user may not see
        /// </summary>
        /// <param name="dtAccount">Output Account table</param>
        internal static void CheckAccountBalance(TzNetClient TZ_CI, DataTable dtAccount)
        {
            // Passes an empty column list, so only the fixed amount and turnover columns are
            // masked.
            CheckAccountBalance(TZ_CI, dtAccount, new string[] { });
        }

        /// <summary>
        /// Zeroes the balances of secret accounts the user may not see
        /// </summary>
        /// <param name="dtAccount">Output Account table</param>
        internal static void CheckAccountBalance(TzNetClient TZ_CI, DataTable dtAccount, string[] columnToCheck)
        {
            // Works in place on dtAccount. The table must contain the IsSecret, ShowAmount and
            // cumulative turnover columns that TzDataRow reads and writes.
            foreach (DataRow row in dtAccount.Rows)
            {
                TzDataRow dataRow = new TzDataRow(row);

                // Access is checked per row, but only for rows flagged secret. Rows not flagged
                // secret are never masked.
                if (dataRow[TzAccountFrnFilter.IsSecret].BooleanValue && TZ_CI.Access(TzAccessArea.AccDataCBalance, TzAccessMethod.Base) == false) //Ako e secret i sa no CAccessl => Zero balance
                {
                    // After masking, IsSecret marks exactly the rows whose amounts were zeroed for
                    // this user.
                    dataRow[TzAccountFrnFilter.IsSecret].Value = true;

                    dataRow[TzAccountFrnFilter.ShowAmountDebit].Value = 0;
                    dataRow[TzAccountFrnFilter.ShowAmountCredit].Value = 0;

                    dataRow[TzAccountFilter.CumulativeDebitTurnover].Value = 0;
                    dataRow[TzAccountFilter.CumulativeCreditTurnover].Value = 0;

                    // Extra column names missing from the table are ignored. Matching columns are
                    // zeroed directly on the underlying DataRow.
                    foreach (string s in columnToCheck)
                    {
                        if (dtAccount.Columns.Contains(s))
                            row[s] = 0;
                    }
                }
                else
                {
                    // A secret account the user may see is reported as not secret, so callers
                    // treat its amounts as visible.
                    dataRow[TzAccountFrnFilter.IsSecret].Value = false;
                }

                // Writes the TzDataRow values back to the underlying DataRow. Without this step,
                // the flag and amount changes made through dataRow would not reach dtAccount.
                dataRow.ExportToDataRow(row);
            }
        }

        // GetCurrency und GetCurrencyRate stehen im Build in OnAT.Currency.cs (dorthin verschoben)

        // GetValuationAccount: nach JalraRex/OnAT.Valuation.cs verschoben (im Build)
    }
}
