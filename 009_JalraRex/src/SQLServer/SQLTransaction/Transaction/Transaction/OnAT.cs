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
            drRowCF["isKCAccount"] = (intDefCurrencyFID == intAccCurrencyFID);
            drRowCF["isCFPosting"] = true;
            Decimal exRate = Decimal.One;
            drRowCF["exchangeRate"] = TzFormat.CalcRate(decBalance, decBalanceFC, drAccount["currencyUnit"].DecimalValue, ref exRate);
            drRowCF["modifyDate"] = DateTime.MinValue;
        }

        private static DateTime GetNextResetDate(DateTime date, TzDataTable dtFiscalYear)
        {
            foreach (TzDataRow drFY in dtFiscalYear.Rows)
            {
                if (date < drFY[TzFiscalYearFilter.ToDate].DateValue)
                {
                    return drFY[TzFiscalYearFilter.ToDate].DateValue;
                }
            }
            return date;
        }

        // GetTransactionData, GetVatPeriodByDate und GetTransaction stehen im Build in OnAT.GetTransaction.cs (dorthin verschoben)

        internal static TzCommandError GetAccountPostings(TzNetClient TZ_CI)
        {
            TzCommandError errCode = TzCommandError.NO_ERROR;

            errCode = CheckOnInputValues(TZ_CI.ds_in, "Search", 1,
                        "accountID", "System.Int32");
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            DataTable search = TZ_CI.ds_in.Tables["Search"];

            TZ_CI.AddOutTable(search.Copy());

            int intAccountID = Convert.ToInt32(search.Rows[0]["accountID"]);
            int intTopValue = 0; //intTopValue (number of postings) is optional

            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "Search", 1,
                        "topValue", "System.Int32") == TzCommandError.NO_ERROR)
            {
                intTopValue = Convert.ToInt32(search.Rows[0]["topValue"]);
            }

            TzDBManager DBMan = new TzDBManager(TZ_CI);
            string strBalanceCF = TZ_CI.LocalizeString(balanceCFstringID);
            string strPostings = TZ_CI.LocalizeString(postingsStringID);
            TzDataTable dtAccount = null;

            DBMan.Table = TzTable.TzAccount;

            DBMan.SelFlt = TzAccountFilter.ID |
                            TzAccountFilter.Code |
                            TzAccountFilter.BalanceType |
                            TzAccountFilter.Name |
                            TzAccountFilter.Name2 |
                            TzAccountFilter.StartingBalance;

            DBMan.FrnFlt = TzAccountFrnFilter.AccTypeFID |
                            TzAccountFrnFilter.StartingBalanceFC |
                            TzAccountFrnFilter.ResultAccountFID |
                            TzAccountFrnFilter.Currency |
                            TzAccountFrnFilter.Code |
                            TzAccountFrnFilter.Rate |
                            TzAccountFrnFilter.IsProtected;

            DBMan.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, intAccountID);

            DBMan.SetParam(TzFieldParam.Client, TZ_CI.FiscalYearID);

            errCode = DBMan.dbSelect(out dtAccount);

            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            if (dtAccount.Rows.Count == 0)
                return TzCommandError.UNDEFINED_ACCOUNT;

            if (dtAccount.Rows[0][TzAccountFrnFilter.IsProtected].BooleanValue && !TZ_CI.Access(TzAccessArea.AccountProtected, TzAccessMethod.Read))
                return TzCommandError.INSUFFICIENT_RIGHTS;

            DataTable dtFromClient = null;

            DBMan.Table = TzTable.IsDefault;
            DBMan.SelFlt = TzIsDefaultFilter.DefaultCurrencyFID;
            DBMan.Criteria.Add(TzIsDefaultFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID);

            errCode = DBMan.dbSelect(out dtFromClient);

            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            int intDefCurrencyFID = (int)dtFromClient.Rows[0]["defCurrencyFID"];
            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;

            errCode = GetDates(TZ_CI, ref dateFrom, ref dateTo);

            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            DataTable dtResult = null;

            PrepareDBM(ref DBMan, intTopValue);

            DBMan.Criteria.BeginGroup();
            DBMan.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.Equal, intAccountID, true);
            DBMan.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            DBMan.Criteria.Add(TzPostingFilter.VatAccountFID, TzSQLOperator.Equal, intAccountID, true);
            DBMan.Criteria.EndGroup();
            DBMan.Criteria.GroupOperator(TzSQLGroupOperator.And);
            DBMan.Criteria.Add(TzPostingFrnFilter.PostingFiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
            DBMan.Order.Add(TzPostingFrnFilter.TransactionDate, SortOrder.Ascending);
            DBMan.Order.Add(TzPostingFrnFilter.TransactionTime, SortOrder.Ascending);
            DBMan.Criteria.Add(TzPostingFrnFilter.IsClosed, TzSQLOperator.Equal, true);
            DBMan.Criteria.Add(TzPostingFrnFilter.PreClosing, TzSQLOperator.Equal, false);

            errCode = DBMan.dbSelect(out dtResult);
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            dtResult.Columns.Add("balance", typeof(decimal));
            dtResult.Columns.Add("balanceFC", typeof(decimal));

            if (!dtResult.Columns.Contains("accountCode"))
                dtResult.Columns.Add("accountCode", typeof(string));

            dtResult.Columns.Add("accountName", typeof(string));
            dtResult.Columns.Add("isKCAccount", typeof(bool));
            dtResult.Columns.Add("isCFPosting", typeof(bool));
            dtResult.Columns.Add("debitAmount", typeof(decimal));
            dtResult.Columns.Add("creditAmount", typeof(decimal));
            dtResult.Columns.Add("debitFcAmount", typeof(decimal));
            dtResult.Columns.Add("creditFcAmount", typeof(decimal));

            TzDataRow drAccount = dtAccount.Rows[0];
            TzAccountTypeEnum accType = (TzAccountTypeEnum)drAccount["accTypeFID"].IntValue;
            string accCode = drAccount["code"].StringValue;
            string accName = drAccount["name"].StringValue;
            string accCurrencyCode = drAccount["currencyCode"].StringValue;
            int accountID = drAccount["accountID"].IntValue;
            int accCurrencyFID = drAccount["currencyFID"].IntValue;
            decimal balance = 0;
            decimal balanceFC = 0;
            DataTable dtBalance = null;
            TzDataRow drBalance = null;

            if (accType == TzAccountTypeEnum.DebitBalance || accType == TzAccountTypeEnum.CreditBalance)
            {
                if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
                {
                    DBMan.Table = TzTable.Balance;

                    DBMan.SelFlt = TzBalanceFilter.AmountDebit |
                                    TzBalanceFilter.AmountCredit |
                                    TzBalanceFilter.AmountDebitFC |
                                    TzBalanceFilter.AmountCreditFC;

                    DBMan.Criteria.Add(TzBalanceFilter.AccountID, TzSQLOperator.Equal, accountID);
                    DBMan.Criteria.Add(TzBalanceFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID);

                    errCode = DBMan.dbSelect(out dtBalance);

                    if (errCode != TzCommandError.NO_ERROR)
                    {
                        return errCode;
                    }

                    drBalance = new TzDataRow(dtBalance.Rows[0]);

                    if (accType == TzAccountTypeEnum.DebitBalance)
                    {
                        balance = drAccount["startingBalance"].DecimalValue +
                                    drBalance["amountDebit"].DecimalValue -
                                    drBalance["amountCredit"].DecimalValue;
                        balanceFC = drAccount["startingBalanceFC"].DecimalValue +
                                    drBalance["amountDebitFC"].DecimalValue -
                                    drBalance["amountCreditFC"].DecimalValue;
                    }
                    else
                    {
                        balance = drAccount["startingBalance"].DecimalValue +
                                    drBalance["amountCredit"].DecimalValue -
                                    drBalance["amountDebit"].DecimalValue;
                        balanceFC = drAccount["startingBalanceFC"].DecimalValue +
                                    drBalance["amountCreditFC"].DecimalValue -
                                    drBalance["amountDebitFC"].DecimalValue;
                        DBMan.Table = TzTable.Balance;
                        DBMan.SelFlt = TzBalanceFilter.ResultPreviousFYCreditAmount |
                                        TzBalanceFilter.ResultPreviousFYDebitAmount;
                        DBMan.Criteria.Add(TzBalanceFilter.AccountID, TzSQLOperator.Equal, accountID);
                        DBMan.Criteria.Add(TzBalanceFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);

                        errCode = DBMan.dbSelect(out dtBalance);

                        if (errCode != TzCommandError.NO_ERROR)
                        {
                            return errCode;
                        }

                        drBalance = new TzDataRow(dtBalance.Rows[0]);
                        balance = balance + drBalance["resultCFCreditAmount"].DecimalValue -
                                                    drBalance["resultCFDebitAmount"].DecimalValue;
                        balanceFC = balanceFC + drBalance["resultCFCreditAmount"].DecimalValue -
                                                    drBalance["resultCFDebitAmount"].DecimalValue;
                    }
                }
                else
                {
                    balance = drAccount["startingBalance"].DecimalValue;
                    balanceFC = drAccount["startingBalanceFC"].DecimalValue;
                }
            }

            DataRow drRowCF = dtResult.NewRow();

            drRowCF["transactionFID"] = Guid.Empty;
            drRowCF["balance"] = balance;
            drRowCF["balanceFC"] = balanceFC;
            drRowCF["currencyFID"] = accCurrencyFID;
            drRowCF["text"] = strBalanceCF;
            drRowCF["docDate"] = dateFrom;
            drRowCF["accountFID"] = accountID;
            drRowCF["accountCode"] = accCode;
            drRowCF["accountName"] = accName;
            drRowCF["currencyCode"] = accCurrencyCode;
            drRowCF["isInvisible"] = false;
            drRowCF["isKCAccount"] = (intDefCurrencyFID == accCurrencyFID);
            drRowCF["isCFPosting"] = true;
            Decimal exRate = Decimal.One;
            drRowCF["exchangeRate"] = TzFormat.CalcRate(balance, balanceFC, drAccount["currencyUnit"].DecimalValue, ref exRate);
            drRowCF["modifyDate"] = DateTime.MinValue;
            balance = drAccount["balance"].DecimalValue;
            balanceFC = drAccount["balanceFC"].DecimalValue;

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                DataRow drRow = dtResult.Rows[i];
                int intVatAccFID = (int)drRow["vatAccountFID"];

                decimal amnt = (decimal)drRow["amount"];
                decimal amntFC = (decimal)drRow["fcAmount"];
                if (intVatAccFID == intAccountID)
                {
                    amnt = (decimal)drRow["vatAmount"];
                    amntFC = (decimal)drRow["vatFcAmount"];
                }

                if (amnt == Decimal.Zero && amntFC == Decimal.Zero)
                {
                    dtResult.Rows.RemoveAt(i--);
                    continue;
                }

                if ((bool)drRow["isDebit"])
                {
                    drRow["creditAmount"] = 0;
                    drRow["creditFcAmount"] = 0;
                    drRow["debitAmount"] = amnt;
                    drRow["debitFcAmount"] = amntFC;
                }
                else
                {
                    drRow["creditAmount"] = amnt;
                    drRow["creditFcAmount"] = amntFC;
                    drRow["debitAmount"] = 0;
                    drRow["debitFcAmount"] = 0;
                }
                drRow["isKCAccount"] = (intDefCurrencyFID == accCurrencyFID);
                drRow["isCFPosting"] = false;
                drRow["accountCode"] = accCode;
                drRow["accountName"] = accName;
                drRow["currencyCode"] = accCurrencyCode;
                drRow["currencyFID"] = accCurrencyFID;
                drRow["balance"] = balance;
                drRow["balanceFC"] = balanceFC;

                if ((int)drRow["postingTypeFID"] != (int)TzPostingType.Balance)
                {
                    if (accType == TzAccountTypeEnum.CreditAccount ||
                        accType == TzAccountTypeEnum.CreditBalance)
                    {
                        balance -= (decimal)drRow["creditAmount"] - (decimal)drRow["debitAmount"];
                        balanceFC -= (decimal)drRow["creditFcAmount"] - (decimal)drRow["debitFcAmount"];
                    }
                    else
                    {
                        balance -= (decimal)drRow["debitAmount"] - (decimal)drRow["creditAmount"];
                        balanceFC -= (decimal)drRow["debitFcAmount"] - (decimal)drRow["creditFcAmount"];
                    }
                }
            }

            dtResult.Rows.Add(drRowCF);

            TZ_CI.AddOutTable(dtResult, null, true);

            return TzCommandError.NO_ERROR;
        }
    }
}
