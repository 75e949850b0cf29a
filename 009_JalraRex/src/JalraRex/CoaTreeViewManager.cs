/*
 * Saves starting balances for chart-of-accounts entries, selects accounts for chart-of-accounts
 * tree views, and adds monthly amounts into per-period balance columns. SaveAccountStartingBalance
 * validates the incoming Account table, then reuses one TzDBManager to update each row and hand
 * its starting balance to TzResultManager. dbSelectAAA builds one of two parameterised queries
 * over CoaTreeView and fills a table named "COATreeView". AddAmount works on a caller-supplied
 * accounts table whose balance columns are numbered from 1 to match the entries of the dates list.
 */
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
            // The Account table must carry accountID as int and startingBalance and
            // startingBalanceFC as decimal; the first failing check's error is returned and
            // nothing is written.
            if ((err = CheckOnInputValues(ds_in, "Account", -1, "accountID", typeof(int), "startingBalance", typeof(decimal), "startingBalanceFC", typeof(decimal))) != TzCommandError.NoError) return err;


            decimal allocDelta = decimal.Zero, nonAllocDelta = decimal.Zero;

            TzDataTable dt = new TzDataTable(ds_in.Tables["Account"]);
            TzDBManager dbMan = new TzDBManager(this, false);
            System.Data.DataTable accounts = null;
            foreach (TzDataRow row in dt)
            {
                // The same manager serves every row, so it is reset first, keeping the previous
                // row's filters and ID criterion from piling onto this update.
                dbMan.Reset();

                dbMan.DataRow = row;
                dbMan.UpdFlt |= TzAccountFilter.StartingBalance | TzAccountFilter.StartingBalanceFC;
                dbMan.SelFlt |= TzAccountFilter.AccType;
                dbMan.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualsTo, row.PKey.IntValue, true);

                // The update writes both starting balances and selects the account type into
                // accounts, which the switch below reads.
                if ((err = dbMan.dbUpdate(out accounts)) != TzCommandError.NoError) return err;

                // Only the home-currency balance is passed on; if this fails, earlier rows stay
                // updated and the loop stops here.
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
                // Without usage: type-1 accounts of the client's master chart in this area, minus
                // those already in the target chart, while the account given by intAccountID is
                // still offered.
                dbMan.CommandText += "SELECT accountFID, code, name FROM CoaTreeView WHERE accAreaFID = @accAreaID AND type = 1 ";
                dbMan.CommandText += "AND coaFID = (SELECT coaID FROM Coa WHERE isMaster = 1 AND clientFID = (SELECT clientFID FROM AccountArea WHERE accAreaID = @accAreaID) ) ";
                dbMan.CommandText += "AND accountFID NOT IN ";
                dbMan.CommandText += "(SELECT accountFID FROM CoaTreeView WHERE coaFID = @coaFID AND accAreaFID = @accAreaID AND type = 1 AND accountFID <> @accountFID )";
            }
            else
            {
                // With usage: type-1 accounts of the target chart itself, minus any that already
                // have a type-4 entry there, again keeping intAccountID available.
                dbMan.CommandText += "SELECT accountFID, code, name FROM CoaTreeView WHERE accAreaFID = @accAreaID AND coaFID = @coaFID AND type = 1 ";
                
                dbMan.CommandText += "AND accountFID NOT IN ";
                dbMan.CommandText += "(SELECT accountFID FROM CoaTreeView WHERE coaFID = @coaFID AND accAreaFID = @accAreaID AND type = 4 AND accountFID <> @accountFID )";
            }
            
            dbMan.CommandParameters.AddWithValue("@accAreaID", intAccAreaFID);
            dbMan.CommandParameters.AddWithValue("@accountFID", intAccountID);
            dbMan.CommandParameters.AddWithValue("@coaFID", intCoaFID);

            return (dbMan.dbFill("COATreeView", out dt));
        }




        // bllGetCOATreeView (CMD_COA_TREEVIEWS_GET) mit den Spaltennamen: im Build in
        // CoaTreeViewManager.View.cs (dorthin verschoben und an dieses Schema angepasst)

        // bllGetCOATree (CMD_COA_TREEVIEWS_GET_TREE) mit den Spaltennamen: im Build in
        // CoaTreeViewManager.Tree.cs (dorthin verschoben und an dieses Schema angepasst)

        void AddAmount(DateTime dateFrom, List<DateTime[]> dates, DataTable dtAccounts, int accountID, decimal amount,
            int year, int month)
        {
            // The account must be present in dtAccounts; its row is updated in place.
            DataRow account = dtAccounts.Select("accountID = " + accountID)[0];
            DateTime date = new DateTime(year, month, 1);
            for (int i = 1; i <= dates.Count; i++ )
            {
                // Each dates entry holds the period's end at index 1, and entry i-1 feeds balance
                // column i.
                DateTime dateUntilColumn = dates[i - 1][1];
                // Empty balance cells become 0 before any addition so the decimal cast below
                // works.
                if (Convert.IsDBNull(account[GetBalanceColumnName(i)]))
                    account[GetBalanceColumnName(i)] = 0;

                //Balances
                if ((dateFrom.Year == year && dateFrom.Month == month) || (dateUntilColumn.Year == year && dateUntilColumn.Month == month)
                    || (dateFrom <= date && dateUntilColumn >= date))
                {
                    // The amount counts when its month is dateFrom's month, the column's end
                    // month, or its first day lies between dateFrom and the column end; with
                    // dateFrom mid-March and an amount for March, the first test adds it, since
                    // the first of March precedes dateFrom.
                    account[GetBalanceColumnName(i)] = (decimal)account[GetBalanceColumnName(i)] + amount;
                }
            }
        }

        

    }
}
