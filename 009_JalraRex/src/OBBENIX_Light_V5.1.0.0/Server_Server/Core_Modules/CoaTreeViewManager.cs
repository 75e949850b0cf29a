using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlTypes;
using System.Data;
using IxtaVik;
using IxtaVik.Helpers;
using IxtaVik.Json;
using IxtaVik.Language;
using IxtaVik.Miscellaneous;
using IxtaVik.Sql;
using IxtaVik.Reporting;

namespace JalraRex
{
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager SaveAccountStartingBalance
        /// </summary>
        internal TzCommandError SaveAccountStartingBalance()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(ds_in, "Account", -1, "accountID", typeof(int), "startingBalance", typeof(decimal), "startingBalanceFC", typeof(decimal))) != TzCommandError.NoError) return err;


            decimal allocDelta = decimal.Zero, nonAllocDelta = decimal.Zero;

            TzDataTable dt = new TzDataTable(ds_in.Tables["Account"]);
            TzDBManager dbMan = new TzDBManager(this, false);
            System.Data.DataTable accounts = null;
            foreach (TzDataRow row in dt)
            {
                dbMan.Reset();

                dbMan.DataRow = row;
                dbMan.UpdFlt |= TzAccountFilter.StartingBalance | TzAccountFilter.StartingBalanceFC;
                dbMan.SelFlt |= TzAccountFilter.AccType;
                dbMan.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualsTo, row.PKey.IntValue, true);

                if ((err = dbMan.dbUpdate(out accounts)) != TzCommandError.NoError) return err;

                if ((err = TzResultManager.SetStartingBalance(this, row.PKey.IntValue, row[TzAccountFilter.StartingBalance].DecimalValue)) != TzCommandError.NoError) return err;



                // Updating Result lines
                if (accounts.Rows.Count > 0)
                {
                    switch ((TzAccountTypeEnum)(int)accounts.Rows[0]["accTypeFID"])
                    {
                        case TzAccountTypeEnum.ExpenseAccount:
                            allocDelta += row[TzAccountFilter.StartingBalance].DecimalValue;
                            break;

                        case TzAccountTypeEnum.LiabilityAccount:
                            allocDelta -= row[TzAccountFilter.StartingBalance].DecimalValue;
                            break;

                        case TzAccountTypeEnum.OwnCapital:
                            nonAllocDelta += row[TzAccountFilter.StartingBalance].DecimalValue;
                            break;

                        case TzAccountTypeEnum.RevenueAccount:
                            nonAllocDelta -= row[TzAccountFilter.StartingBalance].DecimalValue;
                            break;
                    }
                }
            }


            return TzCommandError.NoError;
        }



        internal TzCommandError dbSelectAAA(ref DataTable dt, bool usage, int intAccAreaFID, int intCoaFID, int intAccountID)
        {

            TzDBManager dbMan = new TzDBManager(this, false);
            if (usage == false)
            {
                dbMan.CommandText += "SELECT accountFID, code, name FROM CoaTreeView WHERE accAreaFID = @accAreaID AND type = 1 ";
                dbMan.CommandText += "AND coaFID = (SELECT coaID FROM Coa WHERE isMaster = 1 AND clientFID = (SELECT clientFID FROM AccountArea WHERE accAreaID = @accAreaID) ) ";
                dbMan.CommandText += "AND accountFID NOT IN ";
                dbMan.CommandText += "(SELECT accountFID FROM CoaTreeView WHERE coaFID = @coaFID AND accAreaFID = @accAreaID AND type = 1 AND accountFID <> @accountFID )";
            }
            else
            {
                dbMan.CommandText += "SELECT accountFID, code, name FROM CoaTreeView WHERE accAreaFID = @accAreaID AND coaFID = @coaFID AND type = 1 ";
                
                dbMan.CommandText += "AND accountFID NOT IN ";
                dbMan.CommandText += "(SELECT accountFID FROM CoaTreeView WHERE coaFID = @coaFID AND accAreaFID = @accAreaID AND type = 4 AND accountFID <> @accountFID )";
            }
            
            dbMan.CommandParameters.AddWithValue("@accAreaID", intAccAreaFID);
            dbMan.CommandParameters.AddWithValue("@accountFID", intAccountID);
            dbMan.CommandParameters.AddWithValue("@coaFID", intCoaFID);

            return (dbMan.dbFill("COATreeView", out dt));
        }




        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOATreeView
        /// </summary>
        internal TzCommandError bllGetCOATreeView()
        {
            TzCommandError err = TzCommandError.NoError;

            bool generate = (bool)ds_in.Tables["COATreeView"].Rows[0]["IsCoaTreeViewRequired"];
            bool showInactive = (bool)ds_in.Tables["COATreeView"].Rows[0]["IsShowInactivAccounts"];
            int coaViewFID = (int)ds_in.Tables["COATreeView"].Rows[0]["coaViewFID"];
            int accAreaFID = (int)ds_in.Tables["COATreeView"].Rows[0]["accAreaFID"] ;
            int coaFID = (int)ds_in.Tables["COATreeView"].Rows[0]["coaFID"];

            bool adminBankAccounts = Access(TzAccessArea.Bank_Accounts, TzAccessMethod.Read);
            bool adminVAT = Access(TzAccessArea.VAT_Codes, TzAccessMethod.Read);
            bool adminPayCodes = Access(TzAccessArea.Payment_Terms, TzAccessMethod.Read);
            bool adminForeignCurrencies = Access(TzAccessArea.Fiscal_Years, TzAccessMethod.Read);
            bool adminCostCenters = Access(TzAccessArea.Cost_Centers, TzAccessMethod.Read);
            bool adminProfitCenters = Access(TzAccessArea.Profit_Centers, TzAccessMethod.Read);
            bool adminOrders = Access(TzAccessArea.Orders, TzAccessMethod.Read);

           

            TzDBManager dbMan = new TzDBManager(this, TzTable.coaTreeView);


            // Read Accounts

            if (generate)
            {
                dbMan.SelFlt = TzCOATreeViewFilter.All;

                dbMan.FrnFlt |= TzCOATreeViewFrnFilter.accNumber |
                    TzCOATreeViewFrnFilter.type |
                    TzCOATreeViewFrnFilter.ordColTop10 |
                    TzCOATreeViewFrnFilter.clientFID |
                    TzCOATreeViewFrnFilter.coaTreeViewStateID |
                    TzCOATreeViewFrnFilter.FCDefFID;

                dbMan.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualsTo, coaFID);
                dbMan.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.EqualsTo, accAreaFID);
                dbMan.Order.Add(TzCOATreeViewFilter.ordCol);


                DataTable coaTreeView = null;

                err = dbMan.dbSelect(out coaTreeView);
                if (err != TzCommandError.NoError) return err;

                bool generatorErrors = false;
                TzDataTable sorted = CoaTreeBuilder.Sort(coaTreeView, null, out generatorErrors);

                // Manage inactive accounts
                for (int i = 0; i < sorted.Rows.Count; )
                {
                    TzDataRow accRow = sorted.Rows[i];
                    switch ((TzTreeItemType)accRow[TzCOATreeViewFilter.type].IntValue)
                    {
                        case TzTreeItemType.Account:
                            if (!adminBankAccounts || (!showInactive && accRow[TzCOATreeViewFrnFilter.coaTreeViewStateID].BooleanValue))
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;

                        case TzTreeItemType.Tax:
                            if (!adminVAT)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;
                        case TzTreeItemType.Currency:
                            if (!adminForeignCurrencies)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;
                        case TzTreeItemType.DebitCredit:
                            if (!adminPayCodes)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;
                        case TzTreeItemType.ProfitCenter:
                            if (!adminProfitCenters)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;
                        case TzTreeItemType.CostCenter:
                            if (!adminCostCenters)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }

                            break;
                        case TzTreeItemType.Order:
                            if (!adminOrders)
                            {
                                sorted.Rows.RemoveAt(i);
                                continue;
                            }
                            break;
                    }

                    // The row is an accid and is not removed
                    i++;
                }

                AddOutTable(sorted.Export(), null, true);

                if (generatorErrors)
                    AddOutTable(new DataTable("COATreeViewErrors"), null, true);
            }


            // Read COA states
            if (Access(TzAccessArea.Write_Chart_of_Accounts, TzAccessMethod.Read))
            {
                dbMan.Table = TzTable.coaTreeViewState;

                dbMan.SelFlt = TzCOATreeViewStateFilter.All;

                dbMan.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.EqualsTo, coaViewFID);
                dbMan.Criteria.Add(TzCOATreeViewStateFrnFilter.coaFID, TzSQLOperator.EqualsTo, coaFID);
                dbMan.Criteria.Add(TzCOATreeViewStateFrnFilter.accAreaFID, TzSQLOperator.EqualsTo, accAreaFID);

                DataTable coaTreeViewState = null;
                
                err = dbMan.dbSelect(out coaTreeViewState);
                if (err != TzCommandError.NoError) return err;

                AddOutTable(coaTreeViewState, null, true);
            }


            return err;
        }









        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOATree::param::1::generateMonths,dateFrom,dateUntil,clientGUID,plainBalance,withoutMirrors
        /// </summary>
        internal TzCommandError bllGetCOATree()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COA", 1, "clientGUID", typeof(Guid), "dateFrom", typeof(DateTime), "dateUntil", typeof(DateTime), "generateMonths", typeof(bool), "plainBalance", typeof(bool), "withoutMirrors", typeof(bool));
            if (err != TzCommandError.NoError) return err;

            Guid clientGUID = (Guid)ds_in.Tables["COA"].Rows[0]["clientGUID"];
            DateTime dateFrom = (DateTime)ds_in.Tables["COA"].Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)ds_in.Tables["COA"].Rows[0]["dateUntil"];
            bool generateMonths = (bool)ds_in.Tables["COA"].Rows[0]["generateMonths"];
            bool plainBalance = (bool)ds_in.Tables["COA"].Rows[0]["plainBalance"];
            bool withoutMirrors = (bool)ds_in.Tables["COA"].Rows[0]["withoutMirrors"];

            if (clientGUID == Guid.Empty)
                clientGUID = this.ClientGUID;


            int clientID = -1;
            DradeRen sqlConn =  sqlHelper.FindDB(clientGUID, out clientID);

            err = sqlHelper.InitSQL(sqlConn, null, true);
            if (err != TzCommandError.NoError) return err;
            TzDBManager dbMan = new TzDBManager(this, TzTable.coaTreeView);

            // CoaTreeView
            dbMan.SelFlt = TzCOATreeViewFilter.All;
            dbMan.FrnFlt |= TzCOATreeViewFrnFilter.type |
                TzCOATreeViewFrnFilter.accNumber |
                TzCOATreeViewFrnFilter.name |
                TzCOATreeViewFrnFilter.coaFID |
                TzCOATreeViewFrnFilter.accAreaFID |
                TzCOATreeViewFrnFilter.ordColTop4 |
                TzCOATreeViewFrnFilter.accountTypeFID |
                TzCOATreeViewFrnFilter.coaTreeViewStateID;

            dbMan.Criteria.Add(TzCOATreeViewFrnFilter.clientFID, TzSQLOperator.EqualsTo, clientID);
            dbMan.Order.Add(TzCOATreeViewFilter.coaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.accAreaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.ordCol);

            dbMan.SetParam(TzFieldParam.FinYearID, TZ_CI.FiscalYearID);

            DataTable dt_COATreeView = null;
            err = dbMan.dbSelect(out dt_COATreeView);
            if (err != TzCommandError.NoError) return err;

            bool generatorErrors = false;
            dt_COATreeView = CoaTreeBuilder.Sort(dt_COATreeView, null, out generatorErrors).Export();






            // Coa
            dbMan.Table = TzTable.coa;

            dbMan.SelFlt = TzCOAFilter.All;

            dbMan.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.EqualsTo, clientID);
            
            dbMan.Order.Add(TzCOAFilter.isMaster, SortOrder.Desc);
            dbMan.Order.Add(TzCOAFilter.name, SortOrder.Asc);

            DataTable dt_COA = null;
            err = dbMan.dbSelect(out dt_COA);
            if (err != TzCommandError.NoError) return err;





            // CoaView
            dbMan.Table = TzTable.coaView;
            dbMan.SelFlt = TzCOAViewFilter.All;

            dbMan.Criteria.Add(TzCOAViewFrnFilter.clientFID, TzSQLOperator.EqualsTo, clientID);

            dbMan.Order.Add(TzCOAViewFilter.name, SortOrder.Asc);

            DataTable dt_CoaView = null;
            err = dbMan.dbSelect(out dt_CoaView);
            if (err != TzCommandError.NoError) return err;





            // AccountArea
            dbMan.Table = TzTable.AccountArea;

            dbMan.SelFlt = TzAccountAreaFilter.All;

            dbMan.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.EqualsTo, clientID);

            dbMan.Order.Add(TzAccountAreaFilter.name, SortOrder.Asc);

            DataTable dt_AccArea = null;
            err = dbMan.dbSelect(out dt_AccArea);
            if (err != TzCommandError.NoError) return err;










            // Counters
            dbMan.Table = TzTable.counterDetail;
            dbMan.SelFlt = TzCounterDetailFilter.All;

            dbMan.Criteria.Add(TzCounterDetailFrnFilter.clientFID, TzSQLOperator.EqualsTo, clientID);

            DataTable dt_Counters = null;
            err = dbMan.dbSelect(out dt_Counters);
            if (err != TzCommandError.NoError) return err;





            DataTable dt_Accounts = null;
            DataTable cols = null;
            DataTable dt_Balances = null;
            DataTable dt_MonthlyBalance = null;
            List<string> ctxCols = new List<string>();
            ctxCols.Add("balanceCF");

            // Lookup the fiscal year containing the carry-forward date
            DateTime firstDateForMovement = DateTime.MinValue;
            DateTime balanceCFDate = dateFrom.AddDays(-1);


            dbMan.Table = TzTable.fiscalYear;
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzFiscalYearFilter.ID | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
            dbMan.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.EqualsTo, clientID);
            dbMan.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LessThanEqual, balanceCFDate);

            dbMan.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Desc);

            TzDataTable dt_FiscalYear = null;

            err = dbMan.dbSelect(out dt_FiscalYear);
            if (err != TzCommandError.NoError) return err;

            if (dt_FiscalYear.Rows.Count > 0)
                firstDateForMovement = dt_FiscalYear.Rows[0]["dateFrom"].DateTimeValue;
            else
                firstDateForMovement = balanceCFDate;





            err = OnAT.GetAccountTable(this, ref dt_Accounts, clientID);
            if (err != TzCommandError.NoError) return err;

            err = TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, TableColumnToArray(dt_Accounts, TzAccountFilter.ID),
                dateFrom, dateUntil, ref cols);
            if (err != TzCommandError.NoError) return err;

            err = TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, TableColumnToArray(dt_Accounts, TzAccountFilter.ID),
                firstDateForMovement, balanceCFDate, ref dt_Balances);
            if (err != TzCommandError.NoError) return err;

            cols.Columns.Add("budget", typeof(decimal));
            dt_Balances.Columns.Add("budget", typeof(decimal));

            // Get budgets
            DataTable budgets = null;
            dbMan.Table = TzTable.budgetPeriod;
            dbMan.SelFlt |= TzBudgetPeriodFilter.periodDate | TzBudgetPeriodFilter.amount | TzBudgetPeriodFilter.accountFID;
            dbMan.Criteria.Add(TzBudgetPeriodFrnFilter.clientFID, TzSQLOperator.EqualsTo, clientID);
            dbMan.Criteria.Add(TzBudgetPeriodFrnFilter.budgetVersionState, TzSQLOperator.EqualsTo, true);
            dbMan.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.GreaterThanEqualTo, dateFrom);
            dbMan.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.LessThanEqual, dateUntil);
            err = dbMan.dbSelect(out budgets);
            if (err != TzCommandError.NoError) return err;

            // Add budgets to account table
            foreach (DataRow row in cols.Rows)
            {
                row["budget"] = 0;
                foreach (DataRow budgetRow in budgets.Select("accountFID = " + row["accountID"]))
                {
                    row["budget"] = (decimal)row["budget"] + (decimal)budgetRow["amount"];
                }
            }










            if (generateMonths)
            {
                err = SqlQueries.Balance.dbGetMonthlyAccountBalances(this, ref dt_MonthlyBalance, TableRowsToList(dt_Accounts, "accountID"), dateFrom, dateUntil);
                if (err != TzCommandError.NoError) return err;


                List<DateTime[]> dates = DateTimeHelper.GetDateColumns(dateFrom, dateUntil);

                for (int i = 1; i <= dates.Count; i++)
                {
                    string columnName = GetBalanceColumnName(i);
                    cols.Columns.Add(columnName, typeof(decimal));
                    ctxCols.Add(columnName);


                    string budgetName = GetBudgetColumnName(i);
                    cols.Columns.Add(budgetName, typeof(decimal));
                    ctxCols.Add(budgetName);
                }

                
                // Build balance map
                foreach (DataRow account in cols.Rows)
                {
                    AddAmount(dateFrom, dates, cols, (int)account["accountID"], (decimal)account["balanceCF"],
                        dateFrom.Year, dateFrom.Month);
                }

                foreach (DataRow balance in dt_MonthlyBalance.Rows)
                {
                    DataRow account = cols.Select("accountID = " + (int)balance["accountFID"])[0];
                    decimal amount = (decimal)balance["amount"];
                    if (((TzAccountTypeEnum)(int)account["accTypeFID"] == TzAccountTypeEnum.LiabilityAccount) ||
                        ((TzAccountTypeEnum)(int)account["accTypeFID"] == TzAccountTypeEnum.OwnCapital))
                    {
                        amount = -amount;
                    }

                    AddAmount(dateFrom, dates, cols, (int)balance["accountFID"], amount,
                        (int)balance["year"], (int)balance["month"]);
                }

                foreach (DataRow account in cols.Rows)
                {
                    for (int i = 1; i <= dates.Count; i++)
                    {
                        // Add budgets by date (because of budget version filter)
                        account[GetBudgetColumnName(i)] = 0;
                        DateTime dateUntilColumn = dates[i - 1][1];
                        foreach (DataRow budget in budgets.Select("accountFID = " + account["accountID"]))
                        {
                            if ((DateTime)budget["periodDate"] <= dateUntilColumn)
                            {
                                account[GetBudgetColumnName(i)] = (decimal)account[GetBudgetColumnName(i)] + (decimal)budget["amount"];
                            }
                        }
                    }
                }
            }

            int[] controlAccounts = (from DataRow r in dt_COA.Rows select (int)r["coaID"]).ToArray();

            var newCoaTreeView = dt_COATreeView.Copy();

            err = OnAT.FillCOABalance(this, plainBalance, withoutMirrors, -1, -1, controlAccounts, cols, dt_Balances, ctxCols,
                ref newCoaTreeView);
            if (err != TzCommandError.NoError) return err;

            foreach (DataRow row in dt_COATreeView.Rows)
            {
                DataRow[] find = newCoaTreeView.Select("coaTreeViewID = " + row["coaTreeViewID"]);
                if (find.Length > 0)
                {
                    find[0]["noAccBalance"] = row["noAccBalance"];
                }
            }

            dt_COATreeView = newCoaTreeView;
            





            AddOutTable(dt_COATreeView, null, true);
            AddOutTable(dt_COA, null, true);
            AddOutTable(dt_AccArea, null, true);
            AddOutTable(dt_Counters, null, true);
            AddOutTable(dt_CoaView, null, true);

            return err;
        }



        void AddAmount(DateTime dateFrom, List<DateTime[]> dates, DataTable dtAccounts, int accountID, decimal amount,
            int year, int month)
        {
            DataRow account = dtAccounts.Select("accountID = " + accountID)[0];
            DateTime date = new DateTime(year, month, 1);
            for (int i = 1; i <= dates.Count; i++ )
            {
                DateTime dateUntilColumn = dates[i - 1][1];
                if (Convert.IsDBNull(account[GetBalanceColumnName(i)]))
                    account[GetBalanceColumnName(i)] = 0;

                //Balances
                if ((dateFrom.Year == year && dateFrom.Month == month) || (dateUntilColumn.Year == year && dateUntilColumn.Month == month)
                    || (dateFrom <= date && dateUntilColumn >= date))
                {
                    account[GetBalanceColumnName(i)] = (decimal)account[GetBalanceColumnName(i)] + amount;
                }
            }
        }

        static string GetBalanceColumnName(int i)
        {
            return "balance" + i;
        }

        static string GetBudgetColumnName(int i)
        {
            return "budget" + i;
        }
        

    }
}
