using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Beträge und Budgets der Kostenstellen je Konto (Spalten Kostenstelle und Kostenstellen-Budget der Berichte mit
    /// mehreren Beträgen, TzMultiAmountReport), aus TzReportCalculator.cs hierher geteilt und an dieses Schema angepasst.
    /// </summary>
    internal static partial class TzReportCalculator
    {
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
            // ob eine Kostenstelle Kind einer Methode ist, führt die Kostenstelle in diesem Schema nicht: gezählt wird jede Buchung
            // einmal, auf ihrer Kostenstelle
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
            // keine Vorerfassung ist hier ein bestätigter Beleg (wie in GetAccountsBalance)
            DB.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.Equal, true);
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
