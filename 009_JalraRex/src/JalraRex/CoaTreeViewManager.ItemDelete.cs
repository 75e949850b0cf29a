using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Einen Eintrag des Kontenplan-Baums löschen (CMD_COA_TREEITEM_DELETE = COARemove, 015 TzCOATreeView.DeleteTreeItem
    /// nach "Löschen" im Kontextmenü): bllDeleteCOATreeView aus Server_FenvaVik/JalraRex/TzNetClient.cs (nicht im Build:
    /// Rowguid/ContentNodeID und CounterDetail eines anderen Schemas) an dieses Schema angepasst. Der Client schickt die
    /// Tabelle COATreeView mit coaTreeViewID; gelöscht werden der Knoten und alle Knoten seiner Gruppe (groupID), der
    /// Knoten wird wie beim Verschieben aus seiner Kette gelöst (MigrationUnlink). Im Hauptkontenplan (isMaster) werden
    /// die Konten mitgelöscht (Konto, Saldozeilen, Budget, Anfangsbestand) und die Knoten, die in anderen Kontenplänen
    /// auf sie zeigen; ein bebuchtes Konto oder eines mit Bankkonto wird nicht gelöscht. Die Antwort ist die Tabelle
    /// COATreeView mit den gelöschten Knoten (TzCOATreeView.DeleteTreeItem entfernt sie aus dem Baum).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager DeleteCOATreeItem
        /// </summary>
        internal TzCommandError bllDeleteCOATreeItem()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaTreeViewID", "System.Int32");
            if (err != TzCommandError.NoError) return err;
            if (!Access(TzAccessArea.Write_Chart_of_Accounts, TzAccessMethod.DELETE))
                return TzCommandError.Access;
            int id = (int)ds_in.Tables["COATreeView"].Rows[0]["coaTreeViewID"];

            DataTable src;
            err = ReadClientCOATreeItem(id, TzCommandError.ASA09_ID_INVALID, TzCommandError.COA_DOES_NOT_EXIST, out src);
            if (err != TzCommandError.NoError) return err;
            int coaFID = (int)src.Rows[0]["coaFID"];

            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COA };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID | TzCOAFilter.isMaster;
            dbm.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.EqualTo, coaFID);
            DataTable coa = null;
            err = dbm.dbSelect(out coa);
            if (err != TzCommandError.NoError) return err;
            bool isRoot = coa.Rows[0]["isMaster"] != DBNull.Value && (bool)coa.Rows[0]["isMaster"];

            // die Knoten des Kontenplans: der Knoten und alle Knoten in seiner Gruppe
            DataTable nodes;
            err = ReadCOATreeItemNodes(TzCOATreeViewFilter.coaFID, coaFID, out nodes);
            if (err != TzCommandError.NoError) return err;
            DataRow item = nodes.Rows.Cast<DataRow>().First(r => (int)r["coaTreeViewID"] == id);
            var removed = new List<int> { id };
            for (int i = 0; i < removed.Count; i++)
                removed.AddRange(nodes.Rows.Cast<DataRow>().Where(r => MigrationID(r, "groupID") == removed[i]).Select(r => (int)r["coaTreeViewID"]));
            List<int> accountIDs = nodes.Rows.Cast<DataRow>().Where(r => removed.Contains((int)r["coaTreeViewID"])
                && MigrationID(r, "type") == (int)TzTreeItemType.Account && MigrationID(r, "accountFID") > 0)
                .Select(r => MigrationID(r, "accountFID")).ToList();

            // Löschen ist nicht möglich wenn auf die Konten gebucht wurde oder ein Bankkonto sie nutzt
            List<DataRow> others = new List<DataRow>();
            if (accountIDs.Count > 0 && isRoot)
            {
                if (IsCOATreeItemAccountPosted(accountIDs))
                    return TzCommandError.AccountHasBookings;
                dbm = new TzDBManager(this) { Table = TzTable.BankAccount };
                dbm.SelFlt = dbm.SelFlt.Empty | TzBankAccountFilter.bankAccountID;
                dbm.Criteria.Add(TzBankAccountFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountIDs);
                DataTable banks = null;
                err = dbm.dbSelect(out banks);
                if (err != TzCommandError.NoError) return err;
                if (banks.Rows.Count > 0)
                    return TzCommandError.AccountUsedByBankAccount;

                // Anfangsbilanzwerte löschen, dann Konten, Saldozeilen und Budgetzeilen
                err = TzResultManager.RemoveAccountStartingBalance(this, accountIDs);
                if (err != TzCommandError.NoError) return err;
                foreach (TzTable table in new[] { TzTable.Account, TzTable.Balance, TzTable.BudgetPeriod })
                {
                    dbm = new TzDBManager(this) { Table = table };
                    if (table == TzTable.Account)
                        dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.MultipleValuesIn, accountIDs);
                    else if (table == TzTable.Balance)
                        dbm.Criteria.Add(TzBalanceFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountIDs);
                    else
                        dbm.Criteria.Add(TzBudgetPeriodFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountIDs);
                    err = dbm.dbDelete();
                    if (err != TzCommandError.NoError) return err;
                }

                // Knoten anderer Kontenpläne, die auf die Konten zeigen
                DataTable mirrors;
                err = ReadCOATreeItemNodes(TzCOATreeViewFilter.accountFID, accountIDs, out mirrors);
                if (err != TzCommandError.NoError) return err;
                others.AddRange(mirrors.Rows.Cast<DataRow>().Where(r => !removed.Contains((int)r["coaTreeViewID"])));
            }

            // die gelöschten Knoten für die Rückgabe, dann aus ihren Ketten lösen und löschen
            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.MultipleValuesIn, removed.Concat(others.Select(r => (int)r["coaTreeViewID"])).ToList());
            DataTable outTable = null;
            err = dbm.dbSelect(out outTable);
            if (err != TzCommandError.NoError) return err;

            err = MigrationUnlink(nodes, item);
            if (err != TzCommandError.NoError) return err;
            foreach (DataRow other in others)
            {
                DataTable chain;
                err = ReadCOATreeItemNodes(TzCOATreeViewFilter.coaFID, (int)other["coaFID"], out chain);
                if (err != TzCommandError.NoError) return err;
                err = MigrationUnlink(chain, chain.Rows.Cast<DataRow>().First(r => (int)r["coaTreeViewID"] == (int)other["coaTreeViewID"]));
                if (err != TzCommandError.NoError) return err;
            }
            List<int> deleted = outTable.Rows.Cast<DataRow>().Select(r => (int)r["coaTreeViewID"]).ToList();
            dbm = new TzDBManager(this) { Table = TzTable.COATreeViewState };
            dbm.Criteria.Add(TzCOATreeViewStateFilter.coaTreeViewFID, TzSQLOperator.MultipleValuesIn, deleted);
            err = dbm.dbDelete();
            if (err != TzCommandError.NoError) return err;
            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.MultipleValuesIn, deleted);
            err = dbm.dbDelete();
            if (err != TzCommandError.NoError) return err;

            outTable.TableName = "COATreeView";
            AddOutTable(outTable, null, true);
            return err;
        }

        /// <summary>Knoten des Kontenplan-Baums (Felder der Kette) nach einem Feld.</summary>
        TzCommandError ReadCOATreeItemNodes(TzCOATreeViewFilter column, object value, out DataTable nodes)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID | TzCOATreeViewFilter.coaFID | TzCOATreeViewFilter.groupID
                | TzCOATreeViewFilter.parentID | TzCOATreeViewFilter.accAreaFID | TzCOATreeViewFilter.accountFID | TzCOATreeViewFilter.type;
            dbm.Criteria.Add(column, value is int ? TzSQLOperator.EqualTo : TzSQLOperator.MultipleValuesIn, value);
            nodes = null;
            return dbm.dbSelect(out nodes);
        }
    }
}
