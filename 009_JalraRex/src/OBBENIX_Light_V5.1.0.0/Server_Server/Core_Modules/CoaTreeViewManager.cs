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









        // bllGetCOATree (CMD_COA_TREEVIEWS_GET_TREE) mit den Spaltennamen: im Build in
        // CoaTreeViewManager.Tree.cs (dorthin verschoben und an dieses Schema angepasst)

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

        

    }
}
