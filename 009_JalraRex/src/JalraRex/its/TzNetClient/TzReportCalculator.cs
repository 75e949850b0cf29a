using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZenveRaTypes;
using IxtaVik;

namespace JalraRex
{
    internal static partial class TzReportCalculator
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

        // GetAccountBalance (Salden der Konten) steht im Build in TzReportCalculator.Balances.cs (dorthin verschoben)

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
