/*
 * Serves account requests: each method reads its input from ds_in, queries the Account and
 * COATreeView tables through a TzDBManager, and adds result tables to the output set. Every method
 * returns a TzCommandError and stops at the first result other than TZ_OK. CheckCode works on a
 * single tree row instead, making its code unique within its chart of accounts before the row is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : INetClient
    {
        /// <summary>
        /// Database head items are exempt. Other rows keep their code if no other non-head row (ID
        /// differs) in the same COAID has the same trimmed code. Otherwise suffixes ".1", ".2", …
        /// are tried until one is unused, e.g. "400" and "400.1" taken gives "400.2", with "400"
        /// kept in OldCode.
        /// </summary>
        internal TzCommandError CheckCode(TzDataRow row)
        {
            // Suffix counter, incremented before first use, so the first candidate is ".1".
            int i = 0;
            var treeItemType = (TzTreeItemType?)row[TzCOATreeViewFilter.Type].IntValue;
            if (treeItemType == TzTreeItemType.DatabaseHeadPrimary || treeItemType == TzTreeItemType.DatabaseHeadSecondary)
            {
                return TzCommandError.TZ_OK;
            }

            // The count query excludes the row itself by ID, so re-saving an unchanged row does
            // not count as a clash.
            int iCount = 0;
            var dbm = new TzDBManager(TZ_CI, false);
            var halRes = dbm.SetTable(TzTable.COATreeView).
                AddCriteria(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.Code].StringTrimValue).
                AddCriteria(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.COAID].IntValue).
                AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadPrimary).
                AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadSecondary).
                AddCriteria(TzCOATreeViewFilter.ID, TzSQLOperator.NotEqualTo, row.ID).
                dbCount(out iCount);
            if (halRes != TzCommandError.TZ_OK)
            {
                return halRes;
            }
            if (iCount > 0)
            {
                string strCodeInit = row[TzCOATreeViewFilter.Code].StringTrimValue;
                string strNewCode = strCodeInit;
                do
                {
                    // Suffixes are always appended to the original code, never to the previous
                    // candidate, so codes look like "400.2", not "400.1.2".
                    strNewCode = strCodeInit + "." + (++i).ToString();
                    iCount = 0;
                    halRes = dbm.SetTable(TzTable.COATreeView).
                        AddCriteria(TzCOATreeViewFilter.Code, TzSQLOperator.EqualTo, strNewCode).
                        AddCriteria(TzCOATreeViewFilter.COAID, TzSQLOperator.EqualTo, row[TzCOATreeViewFilter.COAID].IntValue).
                        AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadPrimary).
                        AddCriteria(TzCOATreeViewFilter.Type, TzSQLOperator.NotEqualTo, (int)TzTreeItemType.DatabaseHeadSecondary).
                        AddCriteria(TzCOATreeViewFilter.ID, TzSQLOperator.NotEqualTo, row.ID).
                        dbCount(out iCount);
                    if (halRes != TzCommandError.TZ_OK)
                    {
                        return halRes;
                    }
                }
                while(iCount != 0);
                // Reached only after a free code was found; halRes is TZ_OK here, as it is when no
                // clash existed.
                row[TzCOATreeViewFilter.Code].Value = strNewCode;
                row[TzCOATreeViewFrnFilter.OldCode].Value = strCodeInit;
            }

            return halRes;
        }

        /// <summary>
        /// The account comes from row 0 of the AccountInfo input table.
        /// </summary>
        internal TzCommandError bllGetAccountInfo()
        {
            var halRes = TzCommandError.TZ_ERROR;
            int id = Convert.ToInt32(ds_in.Tables["AccountInfo"].Rows[0]["accountID"]);
            TzDBManager dbm = new TzDBManager(this, TzTable.Account);
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.AccountType;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualTo, id);
            // The fiscal year is passed as the UseExeRate parameter of the account query.
            dbm.SetParam(TzFieldParam.UseExeRate, FiscalYearID);
            DataTable accDT = null;
            halRes = dbm.dbSelect(out accDT);
            if (halRes != TzCommandError.TZ_OK) return halRes;
            // Anything but exactly one account row is reported as TZ_ERROR, even when the query
            // itself succeeded.
            if (accDT == null || accDT.Rows.Count != 1) return TzCommandError.TZ_ERROR;
            dbm.Table = TzTable.COATreeView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFrnFilter.Selectable, TzSQLOperator.EqualTo, 1);
            dbm.Criteria.Add(TzCOATreeViewFilter.AccountID, TzSQLOperator.EqualTo, id);
            // Only the selectable tree items of type Account that point at this account are
            // returned. An empty result is still TZ_OK.
            dbm.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);
            DataTable coaDT = null;
            halRes = dbm.dbSelect(out coaDT);
            if (halRes != TzCommandError.TZ_OK) return halRes;
            if (coaDT == null) return TzCommandError.TZ_ERROR;
            // The tree items are added before the account table, which is renamed "Account" for
            // callers.
            ds_out.Tables.Add(coaDT);
            accDT.TableName = "Account";
            ds_out.Tables.Add(accDT);
            return TzCommandError.TZ_OK;
        }
        // bllGetAccounts (CMD_COA_ACCOUNTS_GET) steht im Build in TzNetClientAccountFunctions.Core.cs (dorthin verschoben)
        // bllGetCCAmounts steht im Build in TzNetClientAccountFunctions.CCAmounts.cs (dorthin verschoben)
        internal TzCommandError GetAccountCOAParents()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            // Requires an Account input table with one row and an int accountID.
            hRes = CheckOnInputValues(ds_in, "Account", 1, "accountID", typeof(int));
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            TzDBManager dbm = new TzDBManager(this, false);
            TzDataTable accTable = null;
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.EqualTo, ds_in.Tables["Account"].Rows[0]["accountID"]);
            hRes = dbm.dbSelect(out accTable);
            if (hRes != TzCommandError.TZ_OK)
            {
                return hRes;
            }
            // Collects the path from the account's tree item up to the root, in that order.
            TzDataTable coaTable = new TzDataTable(TzTable.COATreeView);
            TzDataRow parentRow = null;
            // The loop runs at least once, because parentRow starts as null. A row whose ParentID
            // is -1 is the root: it is added, then the loop ends.
            while (parentRow == null || parentRow[TzCOATreeViewFilter.ParentID].IntValue != -1)
            {
                TzDataTable selectedTable = null;
                dbm.Table = TzTable.COATreeView;
                dbm.SelFlt = dbm.SelFlt.All;
                // First pass: the account's selectable tree item. Later passes: the item whose ID
                // is the last row's ParentID.
                if (parentRow == null)
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.AccountID, TzSQLOperator.EqualTo, ds_in.Tables["Account"].Rows[0]["accountID"]);
                    dbm.Criteria.Add(TzCOATreeViewFrnFilter.Selectable, TzSQLOperator.EqualTo, true);
                }
                else
                {
                    dbm.Criteria.Add(TzCOATreeViewFilter.ID, TzSQLOperator.EqualTo, parentRow[TzCOATreeViewFilter.ParentID].Value);
                }
                hRes = dbm.dbSelect(out selectedTable);
                if (hRes != TzCommandError.TZ_OK)
                {
                    return hRes;
                }
                // A missing item ends the walk early. The rows found so far are still returned
                // with TZ_OK, and no row at all yields an empty table.
                if (selectedTable.Rows.Count > 0)
                {
                    parentRow = selectedTable.Rows[0];
                    coaTable.Rows.Add(parentRow);
                }
                else
                {
                    parentRow = null;
                    break;
                }
            }
            // The account table is output even if the ID matched no account.
            AddOutTable(accTable);
            AddOutTable(coaTable);
            return TzCommandError.TZ_OK;
        }
        // bllNewAccount (CMD_ACCOUNT_NEW): nach TzNetClientAccountFunctions.NewAccount.cs verschoben

        internal TzCommandError GetAccountStartingBalance()
        {
            TzCommandError hRes = TzCommandError.TZ_OK;
            
            // The type is given as "System.Int32", matching the unboxing cast at 154.
            if ((hRes = CheckOnInputValues(ds_in, "AccountArea", 1, "accAreaID", "System.Int32")) != TzCommandError.TZ_OK)
                return hRes;

            int iAccAreaID = (int)ds_in.Tables["AccountArea"].Rows[0]["accAreaID"];
            TzDataTable accTable = null;
            
            var dbm = new TzDBManager(this, TzTable.Account);
            // Only the opening-balance columns are selected, plus code, title, currency and
            // approval data from related tables.
            dbm.SelFlt = dbm.SelFlt.Empty |
                            TzAccountFilter.ID |
                            TzAccountFilter.OpeningBalance |
                            TzAccountFilter.DebitOB |
                            TzAccountFilter.BalanceType |
                            TzAccountFilter.IsEntryOB;
            dbm.FrnFlt = dbm.FrnFlt.Empty |
                            TzAccountFrnFilter.Code |
                            TzAccountFrnFilter.Title |
                            TzAccountFrnFilter.ExchRateOB |
                            TzAccountFrnFilter.DefCicOBCIC |
                            TzAccountFrnFilter.Currency |
                            TzAccountFrnFilter.DefCOStartID |
                            TzAccountFrnFilter.enableApproval;

            dbm.Criteria.Add(TzAccountFrnFilter.classificationID, TzSQLOperator.EqualTo, iAccAreaID);
            if ((hRes = dbm.dbSelect(out accTable)) != TzCommandError.TZ_OK)
                return hRes;

            // Accounts with approval enabled are hidden from users lacking the confirm right for
            // approving opening-balance transactions.
            for (int i = 0; i < accTable.Rows.Count; i++)
                if (accTable.Rows[i][TzAccountFrnFilter.enableApproval].BooleanValue == true && !Access(TzAccessArea.ApproveUnverifyOBTransactionAndPeriodClosing, TzAccessMethod.CanConfirm))
                {
                    // After RemoveAt the next row shifts down to index i, so i is decremented to
                    // keep it from being skipped.
                    accTable.Rows.RemoveAt(i); i--;
                }

            AddOutTable(accTable);
            return TzCommandError.TZ_OK;
        }
    }
}
