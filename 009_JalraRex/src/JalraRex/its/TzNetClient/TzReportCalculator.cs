using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenveRaTypes;
using IxtaVik;

namespace JalraRex
{
    internal static class TzReportCalculator
    {
        #region Recapitulation *********************************************************************
        internal static TzCommandError CalculateRecapitualtion(TzNetClient TZ_CI, object relID, DataTable dtPositng, out DataTable dtAccountRecap, out DataTable dtCurrencyRecap, out DataTable dtVATRecap)
        {
            var res = TzCommandError.None;
            DataTable tbRecap = new DataTable("AccountRecap");
            tbRecap.Columns.Add("accountID", typeof(int));
            tbRecap.Columns.Add("relID", relID.GetType());
            tbRecap.Columns.Add("accountCode", typeof(string));
            tbRecap.Columns.Add("accountName", typeof(string));
            tbRecap.Columns.Add("currencyCode", typeof(string));
            tbRecap.Columns.Add("accountType", typeof(int));
            tbRecap.Columns.Add("debitAmount", typeof(decimal));
            tbRecap.Columns.Add("debitAmountFC", typeof(decimal));
            tbRecap.Columns.Add("debitCount", typeof(int));
            tbRecap.Columns.Add("creditAmount", typeof(decimal));
            tbRecap.Columns.Add("creditAmountFC", typeof(decimal));
            tbRecap.Columns.Add("creditCount", typeof(int));
            dtAccountRecap = tbRecap.Clone();
            DataTable tbVATRecap = new DataTable("VATRecap");
            tbVATRecap.Columns.Add("vatID", typeof(int));
            tbVATRecap.Columns.Add("relID", relID.GetType());
            tbVATRecap.Columns.Add("vatCode", typeof(string));
            tbVATRecap.Columns.Add("netAmount", typeof(decimal));
            tbVATRecap.Columns.Add("vatAmount", typeof(decimal));
            tbVATRecap.Columns.Add("grossAmount", typeof(decimal));
            dtVATRecap = tbVATRecap.Clone();
            DataTable tbCurrencRecap = new DataTable("CurrencyRecap");
            tbCurrencRecap.Columns.Add("currencyID", typeof(int));
            tbCurrencRecap.Columns.Add("relID", relID.GetType());
            tbCurrencRecap.Columns.Add("currencyCode", typeof(string));
            tbCurrencRecap.Columns.Add("debitAmount", typeof(decimal));
            tbCurrencRecap.Columns.Add("debitAmountFC", typeof(decimal));
            tbCurrencRecap.Columns.Add("creditAmount", typeof(decimal));
            tbCurrencRecap.Columns.Add("creditAmountFC", typeof(decimal));
            dtCurrencyRecap = tbCurrencRecap.Clone();
            Hashtable htAccount = new Hashtable();
            Hashtable htVATRecap = new Hashtable();
            foreach (DataRow drPosting in dtPositng.Rows)
            {
                if ((int)drPosting["postingTypeFID"] != (int)TzPostingTypeEnum.Carryover)
                {
                    DataRow drAccount = GetAccountRow(relID, htAccount, tbRecap, (int)drPosting["accountFID"]);
                    if (drAccount != null)
                    {
                        if ((bool)drPosting["isDebit"])
                        {
                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)drPosting["amount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)drPosting["fcAmount"];
                            drAccount["debitCount"] = (int)drAccount["debitCount"] + 1;
                        }
                        else
                        {
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)drPosting["amount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)drPosting["fcAmount"];
                            drAccount["creditCount"] = (int)drAccount["creditCount"] + 1;
                        }
                    }
                    drAccount = GetAccountRow(relID, htAccount, tbRecap, (int)drPosting["vatAccountFID"]);
                    if (drAccount != null && (int)drPosting["accountFID"] != (int)drPosting["vatAccountFID"])
                    {
                        if ((bool)drPosting["isDebit"])
                        {
                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)drPosting["vatAmount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)drPosting["vatFcAmount"];
                            drAccount["debitCount"] = (int)drAccount["debitCount"] + 1;
                        }
                        else
                        {
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)drPosting["vatAmount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)drPosting["vatFcAmount"];
                            drAccount["creditCount"] = (int)drAccount["creditCount"] + 1;
                        }
                    }
                    //Recap vat
                    if ((int)drPosting["vatFID"] != -1)
                    {
                        DataRow drVat = null;
                        if (htVATRecap.Contains((int)drPosting["vatFID"]))
                        {
                            drVat = htVATRecap[(int)drPosting["vatFID"]] as DataRow;
                        }
                        else
                        {
                            drVat = tbVATRecap.NewRow();
                            tbVATRecap.Rows.Add(drVat);
                            htVATRecap.Add((int)drPosting["vatFID"], drVat);
                            drVat["vatCode"] = drPosting["vatCode"];
                            drVat["netAmount"] = 0;
                            drVat["vatAmount"] = 0;
                            drVat["grossAmount"] = 0;
                        }
                        decimal amount = (decimal)drPosting["amount"];
                        decimal vatAmount = (decimal)drPosting["vatAmount"];
                        decimal grossAmount = amount + vatAmount;
                        if ((int)drPosting["accountFID"] == (int)drPosting["vatAccountFID"])
                        {
                            grossAmount = vatAmount;
                        }
                        if (!Convert.IsDBNull(drPosting["invoiceAmount"]) &&
                            (decimal)drPosting["invoiceAmount"] < 0)
                        {
                            amount = -amount;
                            vatAmount = -vatAmount;
                            grossAmount = -grossAmount;
                        }
                        drVat["netAmount"] = (decimal)drVat["netAmount"] + amount;
                        drVat["vatAmount"] = (decimal)drVat["vatAmount"] + vatAmount;
                        drVat["grossAmount"] = (decimal)drVat["grossAmount"] + grossAmount;
                    }

                }
            }
            if (tbRecap.Rows.Count > 0)
            {
                Hashtable htCurrency = new Hashtable();
                DataTable dtAccountResult = null;
                TzDBManager DB = new TzDBManager(TZ_CI, false)
                {
                    Table = TzTable.Account
                };
                DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID | TzAccountFilter.Code | TzAccountFilter.Name;
                DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code | TzAccountFrnFilter.CurrCode | TzAccountFrnFilter.CurrencyFID;
                DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, SQLTransaction.TableColumnToArray(tbRecap, "accountID"));
                res = DB.dbSelect(out dtAccountResult);
                if (res != TzCommandError.None) return res;

                foreach (DataRow drAccount in dtAccountResult.Rows)
                {
                    DataRow drAccRecap = htAccount[(int)drAccount["accountID"]] as DataRow;

                    drAccRecap["accountCode"] = drAccount["code"];
                    drAccRecap["currencyCode"] = drAccount["currencyCode"];
                    drAccRecap["accountName"] = drAccount["name"];
                    drAccRecap["accountType"] = drAccount["accTypeFID"];

                    DataRow drCurrency = null;
                    if (htCurrency.Contains((int)drAccount["currencyFID"]))
                        drCurrency = htCurrency[(int)drAccount["currencyFID"]] as DataRow;
                    else
                    {
                        drCurrency = tbCurrencRecap.NewRow();
                        tbCurrencRecap.Rows.Add(drCurrency);
                        drCurrency["currencyCode"] = drAccount["currencyCode"];
                        drCurrency["currencyID"] = drAccount["currencyFID"];
                        drCurrency["relID"] = relID;
                        drCurrency["debitAmount"] = 0;
                        drCurrency["debitAmountFC"] = 0;
                        drCurrency["creditAmount"] = 0;
                        drCurrency["creditAmountFC"] = 0;
                        htCurrency.Add((int)drAccount["currencyFID"], drCurrency);
                    }
                    drCurrency["debitAmount"] = (decimal)drCurrency["debitAmount"] + (decimal)drAccRecap["debitAmount"];
                    drCurrency["debitAmountFC"] = (decimal)drCurrency["debitAmountFC"] + (decimal)drAccRecap["debitAmountFC"];
                    drCurrency["creditAmount"] = (decimal)drCurrency["creditAmount"] + (decimal)drAccRecap["creditAmount"];
                    drCurrency["creditAmountFC"] = (decimal)drCurrency["creditAmountFC"] + (decimal)drAccRecap["creditAmountFC"];
                }
            }
            foreach (DataRow rowAccount in tbRecap.Select("", "accountCode"))
            {
                dtAccountRecap.ImportRow(rowAccount);
            }
            foreach (DataRow rowCurrency in tbCurrencRecap.Select("", "currencyCode"))
            {
                dtCurrencyRecap.ImportRow(rowCurrency);
            }
            foreach (DataRow drVat in tbVATRecap.Select("", "vatCode"))
            {
                dtVATRecap.ImportRow(drVat);
            }
            return TzCommandError.None;

        }

        private static DataRow GetAccountRow(
                        object relID,
                        System.Collections.Hashtable htAccount,
                        System.Data.DataTable dtAccount,
            int accountID)
        {
            if (accountID == -1)
                return null;
            if (htAccount.Contains(accountID))
            {
                return htAccount[accountID] as DataRow;
            }
            DataRow drAccount = dtAccount.NewRow();
            drAccount["accountID"] = accountID;
            drAccount["relID"] = relID;
            drAccount["debitAmount"] = 0;
            drAccount["debitAmountFC"] = 0;
            drAccount["debitCount"] = 0;
            drAccount["creditAmount"] = 0;
            drAccount["creditAmountFC"] = 0;
            drAccount["creditCount"] = 0;
            htAccount.Add(accountID, drAccount);
            dtAccount.Rows.Add(drAccount);
            return drAccount;
        }

        #endregion ******************************************************************************** 

        #region GetAccountBalance ******************************************************************

        internal static TzCommandError GetAccountsBalanceWithDataView(TzNetClient TZ_CI, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool isBalanceOrNominal, bool calculateNominalCF, ref DataTable dtAccount)
        {
            return GetAccountsBalance(TZ_CI, TZ_CI.ClientID, accIDList, dateFrom, dateUntil, isBalanceOrNominal, calculateNominalCF, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalance(TzNetClient TZ_CI, int clientFID, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool isBalanceOrNominal, bool calculateNominalCF, bool useDataViewDef, ref DataTable dtAccount)
        {
            TzCommandError res;

            TzDBManager DB = new TzDBManager(TZ_CI, false);
            TzDataRow drCurrentFiscalYear = null;
            TzDataRow drLastFiscalYear = null;
            dateFrom = dateFrom.Date;
            dateUntil = dateUntil.Date;
            DateTime cDateFrom = dateFrom;

            TzDataTable fiscalYearTable = null;
            DB.Table = TzTable.FiscalYear;
            DB.SelFlt = DB.SelFlt.Empty | TzFiscalYearFilter.ID | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
            DB.Criteria.Add(TzFiscalYearFilter.Client, TzSQLOperator.Equal, clientFID, true);
            DB.Criteria.Add(TzFiscalYearFilter.DateFrom, TzSQLOperator.LessOrEqual, dateFrom, true);
            DB.Order.Add(TzFiscalYearFilter.DateFrom);
            res = DB.dbSelect(out fiscalYearTable);
            if (res != TzCommandError.None) return res;
            if (fiscalYearTable.Rows.Count > 0)
            {
                drCurrentFiscalYear = fiscalYearTable.Rows[fiscalYearTable.Rows.Count - 1];
                if (fiscalYearTable.Rows.Count > 1)
                {
                    drLastFiscalYear = fiscalYearTable.Rows[fiscalYearTable.Rows.Count - 2];
                }
            }


            dtAccount = null;
            DB.Table = TzTable.Account;
            DB.SelFlt = DB.SelFlt.All;
            DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code |
                        TzAccountFrnFilter.CurrCode | TzAccountFrnFilter.CurrencyFID |
                        TzAccountFrnFilter.ID | TzAccountFrnFilter.CurrName |
                        TzAccountFrnFilter.TypeName;
            DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accIDList);
            DB.Order.Add(TzAccountFrnFilter.Code);
            res = DB.dbSelect(out dtAccount);
            if (res != TzCommandError.None) return res;

            dtAccount.Columns.Add("da", typeof(decimal));
            dtAccount.Columns.Add("ca", typeof(decimal));
            dtAccount.Columns.Add("dafc", typeof(decimal));
            dtAccount.Columns.Add("cafc", typeof(decimal));

            dtAccount.Columns.Add("balance", typeof(decimal));
            dtAccount.Columns.Add("debitAmount", typeof(decimal));
            dtAccount.Columns.Add("creditAmount", typeof(decimal));
            dtAccount.Columns.Add("currDebitAmount", typeof(decimal));
            dtAccount.Columns.Add("currCreditAmount", typeof(decimal));
            dtAccount.Columns.Add("balanceFC", typeof(decimal));
            dtAccount.Columns.Add("debitAmountFC", typeof(decimal));
            dtAccount.Columns.Add("creditAmountFC", typeof(decimal));
            dtAccount.Columns.Add("balanceCF", typeof(decimal));
            dtAccount.Columns.Add("balanceCFFC", typeof(decimal));
            dtAccount.Columns.Add("postingsCount", typeof(int));
            dtAccount.Columns.Add("debitPostingsCount", typeof(int));
            dtAccount.Columns.Add("creditPostingsCount", typeof(int));

            dtAccount.Columns["balance"].DefaultValue = decimal.Zero;
            dtAccount.Columns["debitAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["creditAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["currDebitAmount"].DefaultValue = decimal.Zero;
            dtAccount.Columns["currCreditAmount"].DefaultValue = decimal.Zero;

            dtAccount.Columns["balanceFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["debitAmountFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["creditAmountFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["balanceCF"].DefaultValue = decimal.Zero;
            dtAccount.Columns["balanceCFFC"].DefaultValue = decimal.Zero;
            dtAccount.Columns["postingsCount"].DefaultValue = 0;
            dtAccount.Columns["debitPostingsCount"].DefaultValue = 0;
            dtAccount.Columns["creditPostingsCount"].DefaultValue = 0;

            if (drCurrentFiscalYear != null)
            {
                bool useDataView = useDataViewDef &&
                    TZ_CI.CurrentView != null &&
                    TZ_CI.CurrentView.DataViewEnum == TzDataViewEnum.PostingView &&
                    TZ_CI.CurrentView.State != TzDataViewState.Building &&
                    TZ_CI.CurrentView.State != TzDataViewState.Refreshing;

                if (isBalanceOrNominal || calculateNominalCF)
                    dateFrom = drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue;

                if (useDataView || cDateFrom != drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue ||
                    dateUntil != drCurrentFiscalYear[TzFiscalYearFilter.DateUntil].DateValue)
                {
                    //Get posting amount
                    IList cfAccountIDList = new ArrayList();
                    foreach (DataRow row in dtAccount.Rows)
                    {
                        TzDataRow drAccount = new TzDataRow(row);
                        if (drAccount[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Balance ||
                            drAccount[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.CostRevenue)
                            cfAccountIDList.Add(drAccount.PKey.IntValue);
                    }
                    DataTable dtCFBalance = null;
                    DataTable dtLastYearCFBalance = null;
                    if (cfAccountIDList.Count > 0)
                    {
                        if (drCurrentFiscalYear != null && dateFrom == drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue)
                        {
                            if (drCurrentFiscalYear != null)
                            {
                                DB.Table = TzTable.Balance;
                                DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                            TzBalanceFilter.AccountFID |
                                            TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.Balance |
                                            TzBalanceFilter.BalanceFC | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                                DB.FrnFlt = DB.FrnFlt.Empty;
                                DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, cfAccountIDList);
                                DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drCurrentFiscalYear.PKey.IntValue);
                                res = DB.dbSelect(out dtCFBalance);
                                if (res != TzCommandError.None) return res;
                            }
                            if (drLastFiscalYear != null)
                            {
                                DB.Table = TzTable.Balance;
                                DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                            TzBalanceFilter.AccountFID |
                                            TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.Balance |
                                            TzBalanceFilter.BalanceFC | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                                DB.FrnFlt = DB.FrnFlt.Empty;
                                DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, cfAccountIDList);
                                DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drLastFiscalYear.PKey.IntValue);
                                res = DB.dbSelect(out dtLastYearCFBalance);
                                if (res != TzCommandError.None) return res;
                            }
                        }

                    }
                    DataTable dtPostingResult = null;
                    DB.Table = TzTable.Posting;
                    DB.SelFlt = DB.SelFlt.Empty |
                                        TzPostingFilter.AccountFID | TzPostingFilter.IsDebit |
                                        TzPostingFilter.AmountFC | TzPostingFilter.Amount |
                                        TzPostingFilter.VATAccountFID |
                                        TzPostingFilter.VATAmountFC | TzPostingFilter.VATAmount;
                    DB.FrnFlt = DB.FrnFlt.Empty | TzPostingFrnFilter.DocDate;
                    DB.Criteria.BeginGroup();
                    if (accIDList.Count > 0)
                        DB.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                    else
                        DB.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.Equal, -1);

                    DB.Criteria.GroupOperator(TzSQLGroupOperator.Or);

                    if (accIDList.Count > 0)
                        DB.Criteria.Add(TzPostingFilter.VATAccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                    else
                        DB.Criteria.Add(TzPostingFilter.VATAccountFID, TzSQLOperator.Equal, -1);

                    DB.Criteria.EndGroup();
                    DB.Criteria.GroupOperator(TzSQLGroupOperator.And);

                    DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.GreaterOrEqual, dateFrom);
                    DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.LessOrEqual, dateUntil);
                    DB.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.Equal, true);
                    DB.Criteria.Add(TzPostingFrnFilter.StatusIsPrePosting, TzSQLOperator.Equal, false);

                    bool useCC = true;
                    if (useDataView)
                    {
                        TzDBDataViewManager vdm = null;
                        res = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.PostingView, false, Guid.Empty, ref vdm);
                        if (res != TzCommandError.None) return res;
                        vdm.FillDBManagerCriteria(DB);
                        useCC = !(vdm as TzPostingDVManager).UseCCFilter;
                    }
                    if (useCC)
                        DB.Criteria.Add(TzPostingFilter.ClientFilterMode, TzSQLOperator.Different, TzClientFilterMode.ManagedCC);
                    res = DB.dbSelect(out dtPostingResult);
                    if (res != TzCommandError.None) return res;
                    Hashtable fullVatAccount = new Hashtable();
                    fullVatAccount.Add(-1, -1);
                    foreach (DataRow drAccount in dtAccount.Rows)
                    {
                        drAccount["debitAmount"] = 0;
                        drAccount["creditAmount"] = 0;
                        drAccount["debitAmountFC"] = 0;
                        drAccount["creditAmountFC"] = 0;
                        drAccount["currDebitAmount"] = 0;
                        drAccount["currCreditAmount"] = 0;
                        if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Balance ||
                            (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.CostRevenue)
                        {
                            //Set starthing balance
                            if (drCurrentFiscalYear == null ||
                                dateFrom == drCurrentFiscalYear[TzFiscalYearFilter.DateFrom].DateValue)
                            {
                                SetDebitCreditAmount(drAccount, "debitAmount", "creditAmount", "startingBalance");
                                SetDebitCreditAmount(drAccount, "debitAmountFC", "creditAmountFC", "startingBalanceFC");
                                //Set CF amount
                                if (dtCFBalance != null)
                                {
                                    DataRow[] selRows = dtCFBalance.Select("accountFID = " + drAccount["accountID"]);
                                    drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["resultCFDebitAmount"];
                                    drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["resultCFCreditAmount"];
                                    drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["resultCFDebitAmount"];
                                    drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["resultCFCreditAmount"];
                                }
                                if (dtLastYearCFBalance != null)
                                {
                                    DataRow[] selRows = dtLastYearCFBalance.Select("accountFID = " + drAccount["accountID"]);
                                    drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["amountDebit"];
                                    drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["amountCredit"];
                                    drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["amountDebitFC"];
                                    drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["amountCreditFC"];
                                }
                            }
                        }

                        drAccount["balance"] = (decimal)drAccount["debitAmount"] - (decimal)drAccount["creditAmount"];
                        drAccount["balanceFC"] = (decimal)drAccount["debitAmountFC"] - (decimal)drAccount["creditAmountFC"];

                        drAccount["balanceCF"] = drAccount["balance"];
                        drAccount["balanceCFFC"] = drAccount["balanceFC"];

                        fullVatAccount.Add((int)drAccount["accountID"], (int)drAccount["accountID"]);

                        //Get postings count
                        DataRow[] selectRows = dtPostingResult.Select("accountFID = " + drAccount["accountID"] + "OR vatAccountFID = " + drAccount["accountID"]);
                        drAccount["postingsCount"] = selectRows.Length;
                        drAccount["debitPostingsCount"] = 0;
                        drAccount["creditPostingsCount"] = 0;
                        foreach (DataRow drPosting in selectRows)
                        {
                            decimal amount = (decimal)drPosting["amount"];
                            decimal amountFC = (decimal)drPosting["fcAmount"];

                            if ((int)drPosting["vatAccountFID"] == (int)drAccount["accountID"])
                            {
                                amount = (decimal)drPosting["vatAmount"];
                                amountFC = (decimal)drPosting["vatFcAmount"];
                            }

                            if ((bool)drPosting["isDebit"])
                            {
                                drAccount["balance"] = (decimal)drAccount["balance"] + amount;
                                drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + amount;
                                drAccount["debitPostingsCount"] = (int)drAccount["debitPostingsCount"] + 1;
                                if (((DateTime)drPosting["docDate"]) >= cDateFrom)
                                    drAccount["currDebitAmount"] = (decimal)drAccount["currDebitAmount"] + amount;
                                else
                                {
                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] + amount;
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] + amountFC;
                                }

                                drAccount["balanceFC"] = (decimal)drAccount["balanceFC"] + amountFC;
                                drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + amountFC;
                            }
                            else
                            {
                                drAccount["balance"] = (decimal)drAccount["balance"] - amount;
                                drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + amount;
                                drAccount["creditPostingsCount"] = (int)drAccount["creditPostingsCount"] + 1;
                                if (((DateTime)drPosting["docDate"]) >= cDateFrom)
                                    drAccount["currCreditAmount"] = (decimal)drAccount["currCreditAmount"] + amount;
                                else
                                {
                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] - amount;
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] - amountFC;
                                }

                                drAccount["balanceFC"] = (decimal)drAccount["balanceFC"] - amountFC;
                                drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + amountFC;
                            }
                            if (fullVatAccount.Contains((int)drPosting["accountFID"]) && fullVatAccount.Contains((int)drPosting["vatAccountFID"]))
                                dtPostingResult.Rows.Remove(drPosting);
                        }
                        drAccount["da"] = (decimal)drAccount["debitAmount"];
                        drAccount["ca"] = (decimal)drAccount["creditAmount"];
                        drAccount["dafc"] = (decimal)drAccount["debitAmountfc"];
                        drAccount["cafc"] = (decimal)drAccount["creditAmountfc"];
                        drAccount["debitAmount"] = (decimal)drAccount["currDebitAmount"];
                        drAccount["creditAmount"] = (decimal)drAccount["currCreditAmount"];
                    }
                }
                else
                {
                    //Get posting amount
                    DataTable dtCFBalance = null;
                    DataTable dtLastYearCFBalance = null;
                    if (drCurrentFiscalYear != null)
                    {
                        DB.Table = TzTable.Balance;
                        DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                    TzBalanceFilter.AccountFID |
                                    TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.Balance |
                                    TzBalanceFilter.BalanceFC | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                        DB.FrnFlt = DB.FrnFlt.Empty;
                        DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                        DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drCurrentFiscalYear.PKey.IntValue);
                        res = DB.dbSelect(out dtCFBalance);
                        if (res != TzCommandError.None) return res;
                    }
                    if (drLastFiscalYear != null)
                    {
                        DB.Table = TzTable.Balance;
                        DB.SelFlt = DB.SelFlt.Empty | TzBalanceFilter.Debit | TzBalanceFilter.Credit |
                                    TzBalanceFilter.AccountFID |
                                    TzBalanceFilter.DebitFC | TzBalanceFilter.CreditFC | TzBalanceFilter.Balance |
                                    TzBalanceFilter.BalanceFC | TzBalanceFilter.NumDebit | TzBalanceFilter.NumCredit;
                        DB.FrnFlt = DB.FrnFlt.Empty;
                        DB.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accIDList);
                        DB.Criteria.Add(TzBalanceFilter.Year, TzSQLOperator.Equal, drLastFiscalYear.PKey.IntValue);
                        res = DB.dbSelect(out dtLastYearCFBalance);
                        if (res != TzCommandError.None) return res;
                    }

                    foreach (DataRow drAccount in dtAccount.Rows)
                    {
                        drAccount["debitAmount"] = 0;
                        drAccount["creditAmount"] = 0;
                        drAccount["debitAmountFC"] = 0;
                        drAccount["creditAmountFC"] = 0;
                        drAccount["balanceCF"] = 0;
                        drAccount["balanceCFFC"] = 0;
                        TzAccountTypeEnum accTypeFID = (TzAccountTypeEnum)drAccount["accTypeFID"];
                        decimal sb = (decimal)drAccount["startingBalance"];
                        decimal sbFC = (decimal)drAccount["startingBalanceFC"];

                        if (accTypeFID == TzAccountTypeEnum.Balance || accTypeFID == TzAccountTypeEnum.CostRevenue)
                        {
                            if (accTypeFID == TzAccountTypeEnum.Balance)
                            {
                                drAccount["balanceCF"] = sb;
                                drAccount["balanceCFFC"] = sbFC;
                            }
                            else
                            {
                                drAccount["balanceCF"] = -sb;
                                drAccount["balanceCFFC"] = -sbFC;
                            }
                            SetDebitCreditAmount(drAccount, "debitAmount", "creditAmount", "startingBalance");
                            SetDebitCreditAmount(drAccount, "debitAmountFC", "creditAmountFC", "startingBalanceFC");
                        }
                        int numerPostings = 0;
                        int numerDebitPostings = 0;
                        int numerCreditPostings = 0;
                        if (dtCFBalance != null)
                        {
                            DataRow[] selRows = dtCFBalance.Select("accountFID = " + drAccount["accountID"]);

                            drAccount["debitAmount"] = (decimal)drAccount["debitAmount"] + (decimal)selRows[0]["amountDebit"] + (decimal)selRows[0]["resultCFDebitAmount"];
                            drAccount["creditAmount"] = (decimal)drAccount["creditAmount"] + (decimal)selRows[0]["amountCredit"] + (decimal)selRows[0]["resultCFCreditAmount"];
                            drAccount["debitAmountFC"] = (decimal)drAccount["debitAmountFC"] + (decimal)selRows[0]["amountDebitFC"] + (decimal)selRows[0]["resultCFDebitAmount"];
                            drAccount["creditAmountFC"] = (decimal)drAccount["creditAmountFC"] + (decimal)selRows[0]["amountCreditFC"] + (decimal)selRows[0]["resultCFCreditAmount"];
                            drAccount["currDebitAmount"] = (decimal)selRows[0]["amountDebit"];
                            drAccount["currCreditAmount"] = (decimal)selRows[0]["amountCredit"];
                            numerPostings = (int)selRows[0]["numDebit"] + (int)selRows[0]["numCredit"];
                            numerDebitPostings = (int)selRows[0]["numDebit"];
                            numerCreditPostings = (int)selRows[0]["numCredit"];
                            if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Balance ||
                    (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.CostRevenue)
                            {
                                if (dtLastYearCFBalance != null)
                                {
                                    DataRow[] cfDataRows = dtLastYearCFBalance.Select("accountFID = " + drAccount["accountID"]);

                                    numerPostings = numerPostings - (int)cfDataRows[0]["numDebit"] - (int)cfDataRows[0]["numCredit"];
                                    numerDebitPostings = numerDebitPostings - (int)cfDataRows[0]["numDebit"];
                                    numerCreditPostings = numerCreditPostings - (int)cfDataRows[0]["numCredit"];

                                    drAccount["currDebitAmount"] = (decimal)selRows[0]["amountDebit"] - (decimal)cfDataRows[0]["amountDebit"];
                                    drAccount["currCreditAmount"] = (decimal)selRows[0]["amountCredit"] - (decimal)cfDataRows[0]["amountCredit"];

                                    drAccount["balanceCF"] = (decimal)drAccount["balanceCF"] + (decimal)cfDataRows[0]["amountDebit"] - (decimal)cfDataRows[0]["amountCredit"] + (decimal)selRows[0]["resultCFDebitAmount"] - (decimal)selRows[0]["resultCFCreditAmount"];
                                    drAccount["balanceCFFC"] = (decimal)drAccount["balanceCFFC"] + (decimal)cfDataRows[0]["amountDebitFC"] - (decimal)cfDataRows[0]["amountCreditFC"] + (decimal)selRows[0]["resultCFDebitAmount"] - (decimal)selRows[0]["resultCFCreditAmount"];
                                }
                            }
                        }

                        drAccount["balance"] = (decimal)drAccount["debitAmount"] - (decimal)drAccount["creditAmount"];
                        drAccount["balanceFC"] = (decimal)drAccount["debitAmountFC"] - (decimal)drAccount["creditAmountFC"];

                        drAccount["da"] = (decimal)drAccount["debitAmount"];
                        drAccount["ca"] = (decimal)drAccount["creditAmount"];
                        drAccount["dafc"] = (decimal)drAccount["debitAmountfc"];
                        drAccount["cafc"] = (decimal)drAccount["creditAmountfc"];
                        drAccount["debitAmount"] = (decimal)drAccount["currDebitAmount"];
                        drAccount["creditAmount"] = (decimal)drAccount["currCreditAmount"];
                        drAccount["postingsCount"] = numerPostings;
                        drAccount["debitPostingsCount"] = numerDebitPostings;
                        drAccount["creditPostingsCount"] = numerCreditPostings;

                    }
                }
            }
            else
            {
                foreach (DataRow drAccount in dtAccount.Rows)
                {
                    foreach (DataColumn column in dtAccount.Columns)
                    {
                        if (Convert.IsDBNull(drAccount[column]) && !Convert.IsDBNull(column.DefaultValue))
                            drAccount[column] = column.DefaultValue;
                    }
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Balance ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.CarryoverNominal)
                    {
                        drAccount["balance"] = drAccount["startingBalance"];
                        drAccount["balanceFC"] = drAccount["startingBalanceFC"];
                    }
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.CostRevenue ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Nominal)
                    {
                        drAccount["balance"] = -(decimal)drAccount["startingBalance"];
                        drAccount["balanceFC"] = -(decimal)drAccount["startingBalanceFC"];
                    }

                    drAccount["balanceCF"] = drAccount["balance"];
                    drAccount["balanceCFFC"] = drAccount["balanceFC"];
                }
            }
            OnAT.CheckAccountBalance(TZ_CI, dtAccount);
            return TzCommandError.None;
        }

        private static void SetDebitCreditAmount(DataRow drAccount, string debitColumn, string creditColumn, string balanceColumn)
        {
            TzAccountTypeEnum accTypeFID = (TzAccountTypeEnum)drAccount["accTypeFID"];
            decimal balanceAmount = (decimal)drAccount[balanceColumn];

            if (accTypeFID != TzAccountTypeEnum.Balance && accTypeFID != TzAccountTypeEnum.CostRevenue)
                return;

            if ((accTypeFID == TzAccountTypeEnum.Balance && balanceAmount > decimal.Zero) ||
                (accTypeFID == TzAccountTypeEnum.CostRevenue && balanceAmount < decimal.Zero))
                drAccount[debitColumn] = Math.Abs(balanceAmount);
            else
                drAccount[creditColumn] = Math.Abs(balanceAmount);
        }



        internal static TzCommandError GetAccountsBalancesWithDataView(TzNetClient TZ_CI, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, TZ_CI.ClientID, fixAccountSign, accIDList, dateFrom, dateUntil, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalancesWithDataView(TzNetClient TZ_CI, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, TZ_CI.ClientID, false, accIDList, dateFrom, dateUntil, true, ref dtAccount);
        }

        internal static TzCommandError GetAccountsBalancesNoDataView(TzNetClient TZ_CI, int clientFID, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, ref DataTable dtAccount)
        {
            return GetAccountsBalances(TZ_CI, clientFID, fixAccountSign, accIDList, dateFrom, dateUntil, false, ref dtAccount);
        }

        private static TzCommandError GetAccountsBalances(TzNetClient TZ_CI, int clientFID, bool fixAccountSign, IList accIDList, DateTime dateFrom, DateTime dateUntil, bool defUseDataView, ref DataTable dtAccount)
        {
            TzDBManager DB = new TzDBManager(TZ_CI, false) { Table = TzTable.Account };
            DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID | TzAccountFilter.TypeFID;
            DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accIDList);
            TzDataTable dtAccountTypes;
            TzCommandError res = DB.dbSelect(out dtAccountTypes);
            if (res != TzCommandError.None) return res;

            IList accTypeCF = new ArrayList();
            IList accTypeNOM = new ArrayList();
            foreach (TzDataRow row in dtAccountTypes.Rows)
            {
                if (row[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.Balance ||
                    row[TzAccountFilter.TypeFID].IntValue == (int)TzAccountTypeEnum.CostRevenue)
                    accTypeCF.Add(row[TzAccountFilter.ID].IntValue);
                else
                    accTypeNOM.Add(row[TzAccountFilter.ID].IntValue);
            }
            DataTable dtAccountCF = null;
            //Get CF accounts
            res = GetAccountsBalance(TZ_CI, clientFID, accTypeCF, dateFrom, dateUntil, true, false, defUseDataView, ref dtAccountCF);
            if (res != TzCommandError.None)
                return res;

            //Get NOM accounts
            DataTable dtAccountNOM = null;
            res = GetAccountsBalance(TZ_CI, clientFID, accTypeNOM, dateFrom, dateUntil, false, false, defUseDataView, ref dtAccountNOM);
            if (res != TzCommandError.None)
                return res;

            dtAccount = dtAccountCF.Copy();
            foreach (DataRow row in dtAccountNOM.Rows)
            {
                dtAccount.ImportRow(row);
            }

            if (fixAccountSign)
            {
                foreach (DataRow drAccount in dtAccount.Rows)
                {
                    if ((int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.Balance ||
                        (int)drAccount["accTypeFID"] == (int)TzAccountTypeEnum.CarryoverNominal)
                    {
                        drAccount["balance"] = drAccount["balance"];
                        drAccount["balanceCF"] = drAccount["balanceCF"];
                        drAccount["balanceFC"] = drAccount["balanceFC"];
                        drAccount["balanceCFFC"] = drAccount["balanceCFFC"];
                    }
                    else
                    {
                        drAccount["balance"] = -(decimal)drAccount["balance"];
                        drAccount["balanceCF"] = -(decimal)drAccount["balanceCF"];
                        drAccount["balanceFC"] = -(decimal)drAccount["balanceFC"];
                        drAccount["balanceCFFC"] = -(decimal)drAccount["balanceCFFC"];
                    }
                }
            }
            return TzCommandError.None;
        }

        #endregion

        #region Cost Center ************************************************************************
        public static TzCommandError GetCostCenterAmount(TzNetClient TZ_CI, IList accountList, string ccCodeFrom, string ccCodeUntil, DateTime dateFrom, DateTime dateUntil, int clientID, ref DataTable dtCCResult)
        {
            TzCommandError res = TzCommandError.None;
            Dictionary<int, DataRow> accountDic = new Dictionary<int, DataRow>();
            TzDBManager DB = new TzDBManager(TZ_CI, false);
            dtCCResult = new DataTable("CC");
            dtCCResult.Columns.Add("accountFID", typeof(int));
            dtCCResult.Columns.Add("code", typeof(string));
            dtCCResult.Columns.Add("amount", typeof(decimal));
            dtCCResult.Columns.Add("fcAmount", typeof(decimal));
            ArrayList listCC = new ArrayList();
            DataTable dtMasterCCResult = null;
            DB.Table = TzTable.CostCenter;
            DB.SelFlt = DB.SelFlt.All;
            DB.Criteria.Add(TzCostCenterFilter.Client, TzSQLOperator.Equal, clientID);
            DB.Criteria.Add(TzCostCenterFrnFilter.IsChild, TzSQLOperator.Equal, false);
            DB.Criteria.Add(TzCostCenterFilter.Freeze, TzSQLOperator.Equal, false);
            DB.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.GreaterOrEqual, ccCodeFrom, !String.IsNullOrEmpty(ccCodeFrom));
            DB.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.LessOrEqual, ccCodeUntil, !String.IsNullOrEmpty(ccCodeUntil));
            res = DB.dbSelect(out dtMasterCCResult);
            if (res != TzCommandError.None) return res;
            Dictionary<int, string> dicCodes = new Dictionary<int, string>();
            listCC = new ArrayList(SQLTransaction.TableColumnToArray(dtMasterCCResult, TzCostCenterFilter.ID));
            DB.Table = TzTable.Account;
            DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID;
            DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code;

            DB.Criteria.Add(TzAccountFrnFilter.Client, TzSQLOperator.Equal, clientID);
            if (accountList != null)
                DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accountList);
            DataTable dtAccountResult;
            res = DB.dbSelect(out dtAccountResult);
            if (res != TzCommandError.None) return res;
            accountList = new ArrayList(SQLTransaction.TableColumnToArray(dtAccountResult, TzAccountFilter.ID));
            foreach (DataRow drAccount in dtAccountResult.Rows)
            {
                dicCodes.Add((int)drAccount["accountID"], (string)drAccount["code"]);
            }
            if (accountList.Count == 0 || listCC.Count == 0)
                return TzCommandError.None;
            foreach (int accountFID in accountList)
            {
                if (!accountDic.ContainsKey(accountFID))
                {
                    DataRow newRow = dtCCResult.NewRow();
                    dtCCResult.Rows.Add(newRow);
                    newRow["accountFID"] = accountFID;
                    newRow["amount"] = 0;
                    newRow["fcAmount"] = 0;
                    accountDic.Add(accountFID, newRow);
                }
            }

            DataTable dtChildCC;
            DB.Table = TzTable.CostCenterCalculation;
            DB.SelFlt = DB.SelFlt.Empty | TzCostCenterMethodFilter.MasterFID | TzCostCenterMethodFilter.ChildFID | TzCostCenterMethodFilter.Percentage;
            DB.Criteria.Add(TzCostCenterMethodFilter.MasterFID, TzSQLOperator.MultipleValuesIn, listCC);
            res = DB.dbSelect(out dtChildCC);
            if (res != TzCommandError.None) return res;
            ArrayList listCCFromChildMasterDB = new ArrayList();

            foreach (DataRow drChildMaster in dtChildCC.Rows)
            {
                if (!listCCFromChildMasterDB.Contains((int)drChildMaster["costCenterMasterFID"]))
                    listCCFromChildMasterDB.Add((int)drChildMaster["costCenterMasterFID"]);
            }

            DataTable dtCCPostings;
            DB.Table = TzTable.Posting;
            DB.SelFlt = DB.SelFlt.Empty | TzPostingFilter.AccountFID | TzPostingFilter.CostCenterFID |
                    TzPostingFilter.AmountFC | TzPostingFilter.Amount |
                    TzPostingFilter.IsDebit;
            DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.GreaterOrEqual, dateFrom);
            DB.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.LessOrEqual, dateUntil);
            DB.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accountList);
            if (listCCFromChildMasterDB.Count > 0)
            {
                DB.Criteria.BeginGroup();
                DB.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCC);
                DB.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                DB.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCCFromChildMasterDB);
                DB.Criteria.EndGroup();
            }
            else
            {
                DB.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCC);
            }
            DB.Criteria.Add(TzPostingFrnFilter.StatusIsPrePosting, TzSQLOperator.Equal, false);
            res = DB.dbSelect(out dtCCPostings);

            if (res != TzCommandError.None) return res;
            foreach (int accountFID in accountList)
            {
                //Split cost center amount
                Dictionary<int, Tuple<decimal, decimal>> ccSplittingDic = new Dictionary<int, Tuple<decimal, decimal>>();
                DataRow[] drPostingList = dtCCPostings.Select("accountFID = " + accountFID);
                foreach (DataRow drPosting in drPostingList)
                {
                    int costCenterFID = (int)drPosting["costCenterFID"];
                    decimal amount = (bool)drPosting["isDebit"] ? (decimal)drPosting["amount"] : -(decimal)drPosting["amount"];
                    decimal fcAmount = (bool)drPosting["isDebit"] ? (decimal)drPosting["fcAmount"] : -(decimal)drPosting["fcAmount"];
                    if (listCC.Contains(costCenterFID))
                    {
                        if (!ccSplittingDic.ContainsKey(costCenterFID))
                        {
                            ccSplittingDic.Add(costCenterFID, new Tuple<decimal, decimal>(0, 0));
                        }
                        ccSplittingDic[costCenterFID] = new Tuple<decimal, decimal>(ccSplittingDic[costCenterFID].Item1 + amount, ccSplittingDic[costCenterFID].Item2 + fcAmount);
                    }
                    else
                    {
                        foreach (DataRow drSplitting in dtChildCC.Rows)
                        {
                            if ((int)drSplitting["costCenterMasterFID"] == costCenterFID)
                            {
                                if (!ccSplittingDic.ContainsKey((int)drSplitting["costCenterChildFID"]))
                                {
                                    ccSplittingDic.Add((int)drSplitting["costCenterChildFID"], new Tuple<decimal, decimal>(0, 0));
                                }
                                ccSplittingDic[(int)drSplitting["costCenterChildFID"]] = new Tuple<decimal, decimal>(ccSplittingDic[(int)drSplitting["costCenterChildFID"]].Item1 + ((decimal)drSplitting["percentage"] * amount) / 100, ccSplittingDic[(int)drSplitting["costCenterChildFID"]].Item2 + ((decimal)drSplitting["percentage"] * fcAmount) / 100);
                            }
                        }
                    }
                }
                accountDic[accountFID]["code"] = dicCodes[accountFID];
                foreach (Tuple<decimal, decimal> values in ccSplittingDic.Values)
                {
                    accountDic[accountFID]["amount"] = (decimal)accountDic[accountFID]["amount"] + values.Item1;
                    accountDic[accountFID]["fcAmount"] = (decimal)accountDic[accountFID]["fcAmount"] + values.Item2;
                }
            }
            return res;
        }

        public static TzCommandError GetCostCenterBudget(TzNetClient TZ_CI, IList accountList, string ccCodeFrom, string ccCodeUntil, int budgetFID, DateTime dateFrom, DateTime dateUntil, int clientID, ref DataTable dtCCResult)
        {
            TzCommandError res = TzCommandError.None;
            Dictionary<int, DataRow> accountDic = new Dictionary<int, DataRow>();
            TzDBManager DB = new TzDBManager(TZ_CI, false);
            dtCCResult = new DataTable("CC");
            dtCCResult.Columns.Add("accountFID", typeof(int));
            dtCCResult.Columns.Add("code", typeof(string));
            dtCCResult.Columns.Add("amount", typeof(decimal));
            ArrayList listCC = new ArrayList();
            DataTable dtMasterCCResult = null;
            DB.Table = TzTable.CostCenter;
            DB.SelFlt = DB.SelFlt.All;
            DB.Criteria.Add(TzCostCenterFilter.Client, TzSQLOperator.Equal, clientID);
            DB.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.GreaterOrEqual, ccCodeFrom, !String.IsNullOrEmpty(ccCodeFrom));
            DB.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.LessOrEqual, ccCodeUntil, !String.IsNullOrEmpty(ccCodeUntil));
            res = DB.dbSelect(out dtMasterCCResult);
            if (res != TzCommandError.None) return res;
            Dictionary<int, string> dicCodes = new Dictionary<int, string>();
            listCC = new ArrayList(SQLTransaction.TableColumnToArray(dtMasterCCResult, TzCostCenterFilter.ID));
            DB.Table = TzTable.Account;
            DB.SelFlt = DB.SelFlt.Empty | TzAccountFilter.ID;
            DB.FrnFlt = DB.FrnFlt.Empty | TzAccountFrnFilter.Code;
            DB.Criteria.Add(TzAccountFrnFilter.Client, TzSQLOperator.Equal, clientID);
            if (accountList != null)
                DB.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.MultipleValuesIn, accountList);
            DataTable dtAccountResult;
            res = DB.dbSelect(out dtAccountResult);
            if (res != TzCommandError.None) return res;
            accountList = new ArrayList(SQLTransaction.TableColumnToArray(dtAccountResult, TzAccountFilter.ID));
            foreach (DataRow drAccount in dtAccountResult.Rows)
            {
                dicCodes.Add((int)drAccount["accountID"], (string)drAccount["code"]);
            }

            if (budgetFID == -1)
            {
                DB.Table = TzTable.Budget;
                DB.SelFlt = DB.SelFlt.Empty | TzBudgetFilter.ID;
                DB.Criteria.Add(TzBudgetFrnFilter.Client, TzSQLOperator.Equal, clientID);
                DB.Criteria.Add(TzBudgetFrnFilter.DateFrom, TzSQLOperator.LessOrEqual, dateFrom);
                DB.Criteria.Add(TzBudgetFrnFilter.DateUntil, TzSQLOperator.GreaterOrEqual, dateUntil);
                TzDataTable dtBudget;
                res = DB.dbSelect(out dtBudget);
                if (res != TzCommandError.None) return res;
                if (dtBudget.Rows.Count > 0)
                    budgetFID = dtBudget.Rows[0].ID;
            }

            if (accountList.Count == 0 || listCC.Count == 0 || budgetFID == -1)
                return TzCommandError.None;

            foreach (int accountFID in accountList)
            {
                if (!accountDic.ContainsKey(accountFID))
                {
                    DataRow newRow = dtCCResult.NewRow();
                    dtCCResult.Rows.Add(newRow);
                    newRow["accountFID"] = accountFID;
                    newRow["amount"] = 0;
                    accountDic.Add(accountFID, newRow);
                }
            }

            DataTable dtChildCC;
            DB.Table = TzTable.CostCenterCalculation;
            DB.SelFlt = DB.SelFlt.Empty | TzCostCenterMethodFilter.MasterFID | TzCostCenterMethodFilter.ChildFID | TzCostCenterMethodFilter.Percentage;
            DB.Criteria.Add(TzCostCenterMethodFilter.MasterFID, TzSQLOperator.MultipleValuesIn, listCC);
            res = DB.dbSelect(out dtChildCC);
            if (res != TzCommandError.None) return res;
            ArrayList listCCFromChildMasterDB = new ArrayList();

            foreach (DataRow drChildMaster in dtChildCC.Rows)
            {
                if (!listCCFromChildMasterDB.Contains((int)drChildMaster["costCenterMasterFID"]))
                    listCCFromChildMasterDB.Add((int)drChildMaster["costCenterMasterFID"]);
            }

            DataTable dtCCBudgets;
            DB.Table = TzTable.BudgetPeriod;
            DB.SelFlt = DB.SelFlt.Empty | TzBudgetPeriodFilter.AccountFID | TzBudgetPeriodFilter.CostCenterFID
                            | TzBudgetPeriodFilter.Amount | TzBudgetPeriodFilter.DocDate;
            DB.Criteria.Add(TzBudgetPeriodFilter.BudgetFID, TzSQLOperator.Equal, budgetFID);
            DB.Criteria.Add(TzBudgetPeriodFilter.DocDate, TzSQLOperator.GreaterOrEqual, dateFrom);
            DB.Criteria.Add(TzBudgetPeriodFilter.DocDate, TzSQLOperator.LessOrEqual, dateUntil);
            DB.Criteria.Add(TzBudgetPeriodFilter.AccountFID, TzSQLOperator.MultipleValuesIn, accountList);
            if (listCCFromChildMasterDB.Count > 0)
            {
                DB.Criteria.BeginGroup();
                DB.Criteria.Add(TzBudgetPeriodFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCC);
                DB.Criteria.GroupOperator(TzSQLGroupOperator.Or);
                DB.Criteria.Add(TzBudgetPeriodFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCCFromChildMasterDB);
                DB.Criteria.EndGroup();
            }
            else
            {
                DB.Criteria.Add(TzBudgetPeriodFilter.CostCenterFID, TzSQLOperator.MultipleValuesIn, listCC);
            }
            res = DB.dbSelect(out dtCCBudgets);
            if (res != TzCommandError.None) return res;

            foreach (int accountFID in accountList)
            {
                //Split cost center amount
                Hashtable ccSplittingRefHT = new Hashtable();
                DataRow[] drRefAccountBudgetList = dtCCBudgets.Select("accountFID = " + accountFID);
                foreach (DataRow drPosting in drRefAccountBudgetList)
                {
                    int costCenterFID = (int)drPosting["costCenterFID"];
                    decimal amount = (decimal)drPosting["amount"];
                    if (listCC.Contains(costCenterFID))
                    {
                        if (!ccSplittingRefHT.Contains(costCenterFID))
                        {
                            ccSplittingRefHT.Add(costCenterFID, (decimal)0);
                        }
                        ccSplittingRefHT[costCenterFID] = (decimal)ccSplittingRefHT[costCenterFID] + amount;
                    }
                    else
                    {
                        foreach (DataRow drSplitting in dtChildCC.Rows)
                        {
                            if ((int)drSplitting["costCenterMasterFID"] == costCenterFID)
                            {
                                if (!ccSplittingRefHT.Contains((int)drSplitting["costCenterChildFID"]))
                                {
                                    ccSplittingRefHT.Add((int)drSplitting["costCenterChildFID"], (decimal)0);
                                }
                                ccSplittingRefHT[(int)drSplitting["costCenterChildFID"]] = (decimal)ccSplittingRefHT[(int)drSplitting["costCenterChildFID"]] + (((decimal)drSplitting["percentage"] * amount) / 100);
                            }
                        }
                    }
                }
                accountDic[accountFID]["code"] = dicCodes[accountFID];
                foreach (decimal splittedAmount in ccSplittingRefHT.Values)
                {
                    accountDic[accountFID]["amount"] = (decimal)accountDic[accountFID]["amount"] + splittedAmount;
                }
            }
            return res;
        }
        #endregion *********************************************************************************

    }
}
