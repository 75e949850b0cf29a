/*
 * Builds carry-forward balance rows for one account's posting list and finds fiscal-year reset
 * dates. AddResultBalanceCF walks the carry-forward postings and adds each previous-year result to
 * running balances the caller owns by ref. It then hands those totals to FillBalanceCFRow, which
 * fills one new row of the caller's posting table per posting. GetNextResetDate scans a
 * fiscal-year table for the first year end after a given date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

using MethodResult = System.Tuple<IxtaVik.TzCommandError, System.Data.DataTable>;
using System.Timers;



using ObbenixFunction;


using DradeRia;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        /// <summary>
        /// decBalance and decBalanceFC are passed by ref, so the totals after the last posting stay
        /// with the caller, and each row shows the cumulative balance up to that posting rather
        /// than that posting's amount alone.
        /// </summary>
        private static void AddResultBalanceCF(System.Data.DataTable dtRetPostings,
            string strBalanceCF,
            int intDefCurrencyFID,
            TzDataRow drAccount,
            TzAccountTypeEnum accType,
            string strAccountCode,
            string strAccountName,
            string strAccountName2,
            string strCurrencyCode,
            int intAccountID,
            int intAccCurrencyFID,
            ref decimal decBalance,
            ref decimal decBalanceFC,
            List<TzDataRow> balanceCFPostings)
        {
            foreach (TzDataRow drBalanceCFPosting in balanceCFPostings)
            {
                DataRow drRowCF = dtRetPostings.NewRow();
                // The sign follows the account type: for a debit-balance account, a posting with
                // previous-year credit 100 and debit 40 adds 60; for any other type it adds -60.
                // Both balances are fed from the same two amounts.
                if (accType == TzAccountTypeEnum.DebitBalance)
                {
                    decBalance += drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYCreditAmount].DecimalValue - drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYDebitAmount].DecimalValue;
                    decBalanceFC += drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYCreditAmount].DecimalValue - drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYDebitAmount].DecimalValue;
                }
                else
                {
                    decBalance += drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYDebitAmount].DecimalValue - drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYCreditAmount].DecimalValue;
                    decBalanceFC += drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYDebitAmount].DecimalValue - drBalanceCFPosting[TzBalanceFilter.ResultPreviousFYCreditAmount].DecimalValue;
                }

                // The row's document date is the posting's fiscal-year start date.
                FillBalanceCFRow(drBalanceCFPosting[TzBalanceFrnFilter.FYPeriodFromDate].DateValue,
                    strBalanceCF,
                    intDefCurrencyFID,
                    drAccount,
                    strAccountCode,
                    strAccountName,
                    strAccountName2,
                    strCurrencyCode,
                    intAccountID,
                    intAccCurrencyFID,
                    decBalance,
                    decBalanceFC,
                    drRowCF);
                // Rows are appended in the order of balanceCFPostings, so that list's order sets
                // both the row order and the running totals.
                dtRetPostings.Rows.Add(drRowCF);
            }
        }

        private static void FillBalanceCFRow(DateTime dateFrom,
            string strBalanceCF,
            int intDefCurrencyFID,
            TzDataRow drAccount,
            string strAccountCode,
            string strAccountName,
            string strAccountName2,
            string strCurrencyCode,
            int intAccountID,
            int intAccCurrencyFID,
            decimal decBalance,
            decimal decBalanceFC,
            DataRow drRowCF)
        {
            // An empty transaction id together with isCFPosting set to true marks the row as a
            // carry-forward line, not a booked transaction.
            drRowCF["transactionFID"] = Guid.Empty;
            drRowCF["balance"] = decBalance;
            drRowCF["balanceFC"] = decBalanceFC;
            drRowCF["currencyFID"] = intAccCurrencyFID;
            drRowCF["text"] = strBalanceCF;
            drRowCF["docDate"] = dateFrom;
            drRowCF["accountFID"] = intAccountID;
            drRowCF["accountCode"] = strAccountCode;
            drRowCF["accountName"] = strAccountName;
            drRowCF["accountName2"] = strAccountName2;
            drRowCF["currencyCode"] = strCurrencyCode;
            drRowCF["isInvisible"] = false;
            // isKCAccount is true only when the account currency id equals the default currency
            // id.
            drRowCF["isKCAccount"] = (intDefCurrencyFID == intAccCurrencyFID);
            drRowCF["isCFPosting"] = true;
            // exRate starts at one and is passed by ref to TzFormat.CalcRate along with both
            // balances and the account's currencyUnit; the row stores CalcRate's return value.
            Decimal exRate = Decimal.One;
            drRowCF["exchangeRate"] = TzFormat.CalcRate(decBalance, decBalanceFC, drAccount["currencyUnit"].DecimalValue, ref exRate);
            drRowCF["modifyDate"] = DateTime.MinValue;
        }

        private static DateTime GetNextResetDate(DateTime date, TzDataTable dtFiscalYear)
        {
            // Rows are checked in table order and the first year end strictly after date wins, so
            // the table must be sorted by end date for the result to be the next reset date.
            foreach (TzDataRow drFY in dtFiscalYear.Rows)
            {
                if (date < drFY[TzFiscalYearFilter.ToDate].DateValue)
                {
                    return drFY[TzFiscalYearFilter.ToDate].DateValue;
                }
            }
            // When no fiscal year ends after date, including when the table is empty, the input
            // date itself comes back unchanged.
            return date;
        }

        // GetTransactionData, GetVatPeriodByDate und GetTransaction stehen im Build in OnAT.GetTransaction.cs (dorthin verschoben)

        // GetAccountPostings steht im Build in OnAT.AccountPostings.cs (dorthin verschoben)
    }
}
