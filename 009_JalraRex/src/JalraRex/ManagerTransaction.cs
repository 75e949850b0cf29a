/*
 * Takes back the balance effects of one transaction's postings and can then delete those postings.
 * For balance-relevant transaction types, it passes each posting's amounts to
 * balanceManager.AddRecord. For non-Account types, it subtracts the amounts from per-invoice
 * InvoiceBalance rows, deletes rows that fall to zero and recomputes TransactionFIDLast on the
 * others. Every database step goes through the shared dbm object, whose Table, SelFlt, Criteria,
 * DataRow, Order, TopValue and UpdFlt are set just before each dbSelect, dbUpdate or dbDelete, so
 * a step relies on the settings made right above it. The first nonzero result from any of these
 * calls is returned at once, which leaves the changes already written in place.
 */
using System.Collections;
using System.Collections.Generic;
using IxtaVik;
using System.Data;
using DradeRia;
using System;
using System.Globalization;


namespace JalraRex
{

    partial class TzTransactionManager : TzBaseManager
    {
        /// <summary>
        /// Returns 0 when every step succeeds and otherwise the first nonzero TzCommandError.
        /// Because the early returns stop midway, the invoice balances handled before a failure
        /// stay updated and the postings are not deleted.
        /// </summary>
        private TzCommandError DeletePostings(TzDataRow row_Transaction, bool physicalyRemove)
        {
            // Stays 0 when no database call runs, for example with isClientVerify set and
            // physicalyRemove false.
            TzCommandError result = 0;

            Guid transactionID = row_Transaction.Guid;

            // Both values are read once from the transaction row: personRoleFID becomes the only
            // entry of the revenue and outlay year list, and docDate is the date used to build the
            // list for other accounts.
            int personRoleFID = row_Transaction[TzTransactionFilter.PersonRoleFID].IntValue;
            DateTime docDate = row_Transaction[TzTransactionFilter.DocDate].DateTimeValue;

            TzDataTable dt;

            // With isClientVerify set, no balance or invoice-balance work is done and only the
            // optional physical delete further down runs.
            if (!parent.isClientVerify)
            { 
                // Transaction types flagged TransactionTypesNoBalance skip both the
                // account-balance pass and the analytical pass.
                if (!row_Transaction[TzTransactionFilter.TransactionTypesNoBalance].BooleanValue)
                {

                    dbm.Table = TzTable.Posting;
                    // Only the columns read by the account-balance pass are selected here, and the
                    // analytical columns are added below when the second pass will run.
                    dbm.SelFlt = 
                        dbm.SelFlt.Empty | 
                        TzPostingFilter.IncDecSaldo | 
                        TzPostingFilter.Amount | 
                        TzPostingFilter.AmountFC | 
                        TzPostingFilter.AmountToFC | 
                        TzPostingFilter.AmountToFCFC | 
                        TzPostingFilter.AccountFID | 
                        TzPostingFilter.AccountToFID | 
                        TzPostingFilter.AccountToSide;

                    // AddressFID, TransactionFID and SideTypeFID are needed only by the analytical
                    // pass, which uses the same type test.
                    if (row_Transaction[TzTransactionFilter.TransactionTypeFID].IntValue != (int)TzTransactionManager.TransType.Account)
                    {
                        dbm.SelFlt = dbm.SelFlt | TzPostingFilter.AddressFID | TzPostingFilter.TransactionFID | TzPostingFilter.SideTypeFID;
                    }

                    dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Equal, transactionID, true);
                    // OC-side postings are left out by the query, so dt holds every other posting
                    // of this transaction.
                    dbm.Criteria.Add(TzPostingFilter.SideTypeFID, TzSQLOperator.NotEqual, (int)TzPostingSideTypeEnum.OC, true);

                    result = dbm.dbSelect(out dt);
                    if (result != 0)
                    {
                        return result;
                    }

                    // The account-balance pass runs only for types flagged
                    // TransactionTypesActiveBalance, and this same flag later decides which
                    // invoice-balance columns are reduced.
                    if (row_Transaction[TzTransactionFilter.TransactionTypesActiveBalance].BooleanValue)
                    {
                        ArrayList aktiveFiscalYears = null;

                        // Revenue and outlay accounts get a list holding just the person role id,
                        // while all other accounts get the fiscal-year list that
                        // CreateFiscalYearList builds from docDate.
                        ArrayList yearsToLowerAmount = new ArrayList();
                        yearsToLowerAmount.Add(personRoleFID);

                        ArrayList yearsToBalance = new ArrayList();
                        CreateFiscalYearList(yearsToBalance, docDate);

                        foreach (TzDataRow row in dt.Rows)
                        {
                            if (row[TzPostingFilter.SideTypeFID].IntValue == (int)TzPostingSideTypeEnum.OC)
                            {
                                continue;
                            }

                            bool IncDecSaldo = row[TzPostingFilter.IncDecSaldo].BooleanValue;
                            decimal postingAmount = row[TzPostingFilter.Amount].DecimalValue;
                            decimal postingAmountFC = row[TzPostingFilter.AmountFC].DecimalValue;
                            decimal postingAmountToFC = row[TzPostingFilter.AmountToFC].DecimalValue;
                            decimal postingAmountToFCFC = row[TzPostingFilter.AmountToFCFC].DecimalValue;
                            int accountFID = row[TzPostingFilter.AccountFID].IntValue;
                            int accountToFID = row[TzPostingFilter.AccountToFID].IntValue;
                            int accountToSide = row[TzPostingFilter.AccountToSide].IntValue;

                            // The account's AccountSegmentFID, cast to TzAccountTypeEnum, decides
                            // which of the two lists is passed to AddRecord.
                            TzAccountTypeEnum accountTypeEnum =
                                (TzAccountTypeEnum)parent.FindRow(
                                    TzTable.Account,
                                    TzAccountFilter.Guid,
                                    accountFID,
                                    true)[TzAccountFilter.AccountSegmentFID].IntValue;

                            if (accountTypeEnum == TzAccountTypeEnum.Revenues || accountTypeEnum == TzAccountTypeEnum.Outlays)
                            {
                                aktiveFiscalYears = yearsToLowerAmount;
                            }
                            else
                            {
                                aktiveFiscalYears = yearsToBalance;
                            }

                            // The primary account is credited with Amount and AmountFC, and
                            // IncDecSaldo is passed through unchanged.
                            balanceManager.AddRecord(aktiveFiscalYears, accountFID, postingAmount, postingAmountFC, IncDecSaldo, false);

                            // The second account is processed only when a side is set (not -1) and
                            // it differs from the first, so a posting whose AccountFID and
                            // AccountToFID are both 10 gives a single AddRecord call.
                            if (accountToSide != -1 && accountFID != accountToFID)
                            {
                                //do the same with the second account - posting is doubled

                                TzAccountTypeEnum accountToTypeEnum =
                                    (TzAccountTypeEnum)parent.FindRow(
                                        TzTable.Account,
                                        TzAccountFilter.Guid,
                                        accountToFID,
                                        true)[TzAccountFilter.AccountSegmentFID].IntValue;

                                if (accountToTypeEnum == TzAccountTypeEnum.Revenues || accountToTypeEnum == TzAccountTypeEnum.Outlays)
                                {
                                    aktiveFiscalYears = yearsToLowerAmount;
                                }
                                else
                                {
                                    aktiveFiscalYears = yearsToBalance;
                                }
                                // The second account uses the AmountToFC and AmountToFCFC columns
                                // rather than Amount and AmountFC, with the list again chosen by
                                // that account's own type.
                                balanceManager.AddRecord(aktiveFiscalYears, accountToFID, postingAmountToFC, postingAmountToFCFC, IncDecSaldo, false);
                            }
                        }
                    }

                    // The analytical pass works on the invoice balance that each posting refers to
                    // through AddressFID.
                    if (row_Transaction[TzTransactionFilter.TransactionTypeFID].IntValue != (int)TzTransactionManager.TransType.Account)
                    {
                        //analytical accounting 

                        foreach (TzDataRow row in dt.Rows)
                        {
                            if (row[TzPostingFilter.AddressFID].GuidValue == System.Guid.Empty)
                            {
                                //the posting has no analytical info
                                continue;
                            }

                            // A posting whose AddressFID is its own transaction is skipped,
                            // because the transaction is then the invoice itself and has no other
                            // invoice balance to adjust.
                            if (row[TzPostingFilter.TransactionFID].GuidValue == row[TzPostingFilter.AddressFID].GuidValue)
                            {
                                continue;
                            }

                            // The ClingIn, BalConIn and ResConIn sides are skipped here, and the
                            // same three are excluded from the last-transaction search below.
                            if (row[TzPostingFilter.SideTypeFID].IntValue == (int)TzPostingSideTypeEnum.ClingIn)
                            {
                                continue;
                            }

                            if (row[TzPostingFilter.SideTypeFID].IntValue == (int)TzPostingSideTypeEnum.BalConIn)
                            {
                                continue;
                            }

                            if (row[TzPostingFilter.SideTypeFID].IntValue == (int)TzPostingSideTypeEnum.ResConIn)
                            {
                                continue;
                            }

                            if (row[TzPostingFilter.SideTypeFID].IntValue == (int)TzPostingSideTypeEnum.OC)
                            {
                                continue;
                            }

                            TzDataTable dt_invBal = null;

                            // Fetches the balance row for this invoice and the transaction's
                            // person role, and only the first row returned is adjusted.
                            dbm.Table = TzTable.InvoiceBalance;
                            dbm.SelFlt = dbm.SelFlt.All;
                            dbm.Criteria.Add(TzInvoiceBalanceFilter.InvoiceFID, TzSQLOperator.Equal, row[TzPostingFilter.AddressFID].GuidValue, true);
                            dbm.Criteria.Add(TzInvoiceBalanceFilter.PersonRoleFID, TzSQLOperator.Equal, row_Transaction[TzTransactionFilter.PersonRoleFID].IntValue, true);
                            result = dbm.dbSelect(out dt_invBal);

                            if (result != 0)
                            {
                                return result;
                            }

                            dbm.Table = TzTable.InvoiceBalance;
                            dbm.DataRow = dt_invBal.Rows[0];

                            // IncDecSaldo picks the Balance and Open pair or the DueBalance and
                            // DueOpen pair, and the active-balance flag picks Balance over Open.
                            // For example, AmountOpen 500 minus a posting Amount of 200, with
                            // IncDecSaldo true and an inactive balance, leaves 300. Each change is
                            // applied to the foreign-currency twin as well.
                            if (row[TzPostingFilter.IncDecSaldo].BooleanValue)
                            {
                                if (row_Transaction[TzTransactionFilter.TransactionTypesActiveBalance].BooleanValue)
                                {
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountBalance].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountBalance].DecimalValue - row[TzPostingFilter.Amount].DecimalValue;
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountBalanceFC].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountBalanceFC].DecimalValue - row[TzPostingFilter.AmountFC].DecimalValue;
                                }
                                else
                                {
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountOpen].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountOpen].DecimalValue - row[TzPostingFilter.Amount].DecimalValue;
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountOpenFC].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountOpenFC].DecimalValue - row[TzPostingFilter.AmountFC].DecimalValue;
                                }
                            }
                            else
                            {
                                if (row_Transaction[TzTransactionFilter.TransactionTypesActiveBalance].BooleanValue)
                                {
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalance].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalance].DecimalValue - row[TzPostingFilter.Amount].DecimalValue;
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalanceFC].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalanceFC].DecimalValue - row[TzPostingFilter.AmountFC].DecimalValue;
                                }
                                else
                                {
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpen].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpen].DecimalValue - row[TzPostingFilter.Amount].DecimalValue;
                                    dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpenFC].Value = dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpenFC].DecimalValue - row[TzPostingFilter.AmountFC].DecimalValue;
                                }
                            }

                            // When all eight amounts are zero after the subtraction, the row is
                            // deleted instead of updated, and continue skips the last-transaction
                            // lookup for it.
                            if (
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountBalance].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountBalanceFC].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountOpen].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountOpenFC].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalance].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountDueBalanceFC].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpen].DecimalValue == decimal.Zero &&
                                dbm.DataRow[TzInvoiceBalanceFilter.AmountDueOpenFC].DecimalValue == decimal.Zero
                                )
                            {
                                // The row's own Guid is the key for the delete, so only this
                                // invoice/role balance row is removed.
                                dbm.Criteria.Add(TzInvoiceBalanceFilter.Guid, TzSQLOperator.Equal, dt_invBal.Rows[0].Guid, true);
                                result = dbm.dbDelete();
                                if (result != 0)
                                {
                                    return result;
                                }

                                continue;
                            }

                            TzDataTable dt_TransPos = null;

                            // Looks for the most recent other posting on the same invoice and
                            // person role: one row (TopValue 1) ordered by DocDate descending. It
                            // excludes the transaction being removed, the internal side types,
                            // postings where the invoice is their own transaction, and postings
                            // with ToAccountFlag set.
                            dbm.Table = TzTable.Posting;
                            dbm.TopValue = 1;
                            dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.TransactionFID;
                            dbm.Criteria.Add(TzPostingFilter.SideTypeFID, TzSQLOperator.NotEqual, (int)TzPostingSideTypeEnum.ClingIn, true);
                            dbm.Criteria.Add(TzPostingFilter.SideTypeFID, TzSQLOperator.NotEqual, (int)TzPostingSideTypeEnum.ResConIn, true);
                            dbm.Criteria.Add(TzPostingFilter.SideTypeFID, TzSQLOperator.NotEqual, (int)TzPostingSideTypeEnum.BalConIn, true);
                            dbm.Criteria.Add(TzPostingFilter.AddressFID, TzSQLOperator.Equal, dt_invBal.Rows[0][TzInvoiceBalanceFilter.InvoiceFID].GuidValue, true);
                            dbm.Criteria.Add(TzPostingFrnFilter.PersonRoleFID, TzSQLOperator.Equal, dt_invBal.Rows[0][TzInvoiceBalanceFilter.PersonRoleFID].IntValue, true);
                            dbm.Criteria.Add(TzPostingFilter.AddressFID, TzSQLOperator.NotEqual, TzPostingFilter.TransactionFID, true);
                            dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.NotEqual, row[TzPostingFilter.TransactionFID].Value, true);
                            dbm.Criteria.Add(TzPostingFrnFilter.ToAccountFlag, TzSQLOperator.Equal, false, true);
                            dbm.Order.Add(TzPostingFrnFilter.DocDate, SortOrder.Descending);

                            result = dbm.dbSelect(out dt_TransPos);

                            if (result != 0)
                            {
                                return result;
                            }

                            // Table and DataRow are set again because the posting select above
                            // switched dbm to the Posting table.
                            dbm.Table = TzTable.InvoiceBalance;
                            dbm.DataRow = dt_invBal.Rows[0];

                            // When no other posting is left, TransactionFIDLast is cleared to
                            // Guid.Empty.
                            if (dt_TransPos.Rows.Count > 0)
                            {
                                dbm.DataRow[TzInvoiceBalanceFilter.TransactionFIDLast].Value = dt_TransPos.Rows[0][TzPostingFilter.TransactionFID].Value;
                            }
                            else
                            {
                                dbm.DataRow[TzInvoiceBalanceFilter.TransactionFIDLast].Value = System.Guid.Empty;
                            }

                            // XOR removes the key columns Guid, InvoiceFID and PersonRoleFID from
                            // the full update set, so only the amounts and TransactionFIDLast are
                            // written.
                            dbm.UpdFlt = dbm.UpdFlt.All ^ TzInvoiceBalanceFilter.Guid ^ TzInvoiceBalanceFilter.InvoiceFID ^ TzInvoiceBalanceFilter.PersonRoleFID;
                            dbm.Criteria.Add(TzInvoiceBalanceFilter.Guid, TzSQLOperator.Equal, dt_invBal.Rows[0].Guid, true);

                            result = dbm.dbUpdate();
                            if (result != 0)
                            {
                                return result;
                            }
                        }
                    }
                }
            }

            // The physical delete runs whatever happened above, including when isClientVerify or
            // the no-balance flag skipped the balance work. It removes every posting of the
            // transaction, OC ones included, and its result is returned directly.
            if (physicalyRemove)
            {
                dbm.Table = TzTable.Posting;
                dbm.Criteria.Add(TzPostingFilter.TransactionFID, TzSQLOperator.Equal, transactionID, true);
                result = dbm.dbDelete();
                return result;
            }

            // Reaching this line means every call that ran returned 0, so the value here is 0.
            return result;
        }
    }
}
