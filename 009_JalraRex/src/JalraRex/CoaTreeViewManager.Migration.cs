using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenplan-Migration (CMD_COA_MIGRATION = ClientConfigMigrateCOAFromFile, 015 COAMigrationTool.MigrationForm
    /// "Migrieren"): bllCoaMigration aus slib/TzNetClient.cs (nicht im Build), an dieses Schema angepasst. Der Client
    /// schickt die Tabelle MigrationAction der Migrationsdatei (key, action, code, name, type, group, parent) und die
    /// Tabelle Settings mit coaFID. Die Positionen werden über ihren Schlüssel gefunden, wie ihn der Client bildet
    /// (COATreeView.Key: type "." code, ohne Code der Name; Ergebnis: type "." balanceOrNominal des Kontobereichs;
    /// Kommentar: type "." name). Die Aktionen gelten nach ihrem Wert absteigend: neue Positionen, Verschiebungen,
    /// Löschungen, Änderungen von Code und Name. Dieses Schema führt keine Fassungen eines Kontenplans (Coa hat kein
    /// isCurrent, es gibt keine COAView/COATreeViewState/Assignment-Kopien): die Migration ändert den Baum des Kontenplans
    /// an Ort und Stelle (je Gruppe eine Kette: groupID die Gruppe, parentID der Vorgänger, 0 = erster, wie
    /// bllNewCOATreeItem). Ein gelöschtes Konto bleibt im Baum und wird inaktiv (isInactiv statt AccountIsDel des
    /// anderen Schemas), eine gelöschte Gruppe verschwindet, wenn sie leer ist. Bei einem Fehler nimmt das Ende der
    /// Sitzung des Befehls alles zurück.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager CoaMigration
        /// </summary>
        internal TzCommandError bllCoaMigration()
        {
            if (!ds_in.Tables.Contains("Settings") || ds_in.Tables["Settings"].Rows.Count == 0)
                return ErrorHelper.InvalidInputTableName("Settings");
            if (!ds_in.Tables.Contains("MigrationAction"))
                return ErrorHelper.InvalidInputTableName("MigrationAction");

            int coaFID = (int)ds_in.Tables["Settings"].Rows[0]["coaFID"];

            #region gather info

            // der Kontenplan gehört diesem Mandanten
            TzCommandError err = CheckClientCOA(coaFID, TzCommandError.COA_DOES_NOT_EXIST);
            if (err != TzCommandError.NoError) return err;

            // die Positionen des Kontenplans
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coaFID);
            DataTable nodes = null;
            err = dbm.dbSelect(out nodes);
            if (err != TzCommandError.NoError) return err;

            // Bilanz oder Erfolgsrechnung der Kontobereiche (Schlüssel der Ergebnis-Positionen)
            dbm = new TzDBManager(this) { Table = TzTable.AccountArea };
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountAreaFilter.accAreaID | TzAccountAreaFilter.balanceOrNominal;
            dbm.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.EqualTo, ClientID);
            DataTable areas = null;
            err = dbm.dbSelect(out areas);
            if (err != TzCommandError.NoError) return err;
            Dictionary<int, bool> balanceOrNominal = areas.Rows.Cast<DataRow>().ToDictionary(r => (int)r["accAreaID"],
                r => r["balanceOrNominal"] != DBNull.Value && (bool)r["balanceOrNominal"]);

            // Schlüssel der Positionen vor der Migration
            Dictionary<string, DataRow> keys = new Dictionary<string, DataRow>();
            foreach (DataRow node in nodes.Rows)
            {
                string key = MigrationKey(node, balanceOrNominal);
                if (!keys.ContainsKey(key))
                    keys.Add(key, node);
            }
            #endregion

            #region sort accTree table _______________________________________________

            DataTable dtAccTree = ds_in.Tables["MigrationAction"];
            dtAccTree.Columns.Add("X", typeof(int));

            foreach (DataRow dr in dtAccTree.Rows)
            {
                MigrationAction Action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dr["action"]);
                dr["X"] = (int)Action;
            }
            DataRow[] drArrSorted = dtAccTree.Select("", "x DESC");
            #endregion

            foreach (DataRow dr in drArrSorted)
            {
                MigrationAction Action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dr["action"]);
                string Key = MigrationValue(dr, "key");
                string Code = MigrationValue(dr, "code");
                string Name = MigrationValue(dr, "name");
                int Type = dr.Table.Columns.Contains("type") && !dr.IsNull("type") ? Convert.ToInt32(dr["type"]) : 0;
                string Group = MigrationValue(dr, "group");
                string Parent = MigrationValue(dr, "parent");

                //check if key exists
                DataRow item = null;
                if (Action != MigrationAction.New)
                {
                    if (Key == null || !keys.TryGetValue(Key, out item))
                        continue;//not found
                }

                DataRow group = Group != null && keys.ContainsKey(Group) ? keys[Group] : null;
                DataRow parent = Parent != null && keys.ContainsKey(Parent) ? keys[Parent] : null;

                switch (Action)
                {
                    case MigrationAction.New:
                        err = MigrationNewItem(nodes, coaFID, Type, Code, Name, group, parent, out item);
                        if (err != TzCommandError.NoError) return err;
                        string newKey = MigrationKey(item, balanceOrNominal);
                        if (!keys.ContainsKey(newKey))
                            keys.Add(newKey, item);
                        break;

                    case MigrationAction.Move:
                        err = MigrationUnlink(nodes, item);
                        if (err != TzCommandError.NoError) return err;
                        err = MigrationLink(nodes, item, group, parent);
                        if (err != TzCommandError.NoError) return err;
                        break;

                    case MigrationAction.Delete:
                        if (MigrationID(item, "type") == (int)TzTreeItemType.Account)
                        {
                            // das Konto bleibt (mit seinen Buchungen) und wird inaktiv
                            dbm = new TzDBManager(this) { Table = TzTable.Account };
                            dbm.DataRow[TzAccountFilter.isInactiv].Value = true;
                            dbm.UpdFlt = dbm.UpdFlt.Empty | TzAccountFilter.isInactiv;
                            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, MigrationID(item, "accountFID"));
                            err = dbm.dbUpdate();
                            if (err != TzCommandError.NoError) return err;
                        }
                        else if (!nodes.Rows.Cast<DataRow>().Any(r => MigrationID(r, "groupID") == (int)item["coaTreeViewID"]))
                        {
                            err = MigrationUnlink(nodes, item);
                            if (err != TzCommandError.NoError) return err;
                            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
                            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, (int)item["coaTreeViewID"]);
                            err = dbm.dbDelete();
                            if (err != TzCommandError.NoError) return err;
                            nodes.Rows.Remove(item);
                        }
                        break;

                    case MigrationAction.Change:
                        if (string.IsNullOrEmpty(Code) && string.IsNullOrEmpty(Name))
                            break;
                        dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
                        dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.userFID | TzCOATreeViewFilter.modifyDate;
                        if (!string.IsNullOrEmpty(Code))
                        {
                            dbm.DataRow[TzCOATreeViewFilter.code].Value = item["code"] = Code;
                            dbm.UpdFlt |= TzCOATreeViewFilter.code;
                        }
                        if (!string.IsNullOrEmpty(Name))
                        {
                            dbm.DataRow[TzCOATreeViewFilter.name].Value = item["name"] = Name;
                            dbm.UpdFlt |= TzCOATreeViewFilter.name;
                        }
                        dbm.DataRow[TzCOATreeViewFilter.userFID].Value = UserID;
                        dbm.DataRow[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
                        dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, (int)item["coaTreeViewID"]);
                        err = dbm.dbUpdate();
                        if (err != TzCommandError.NoError) return err;
                        break;
                }
            }

            return TzCommandError.NoError;
        }

        #region Hilfen der Kontenplan-Migration

        /// <summary>Schlüssel einer Position wie COATreeView.Key des Clients.</summary>
        static string MigrationKey(DataRow node, Dictionary<int, bool> balanceOrNominal)
        {
            int type = MigrationID(node, "type");
            string code = Convert.ToString(node["code"]).Trim();
            string name = Convert.ToString(node["name"]).Trim();
            if (type == (int)TzTreeItemType.Result)
            {
                bool balance;
                balanceOrNominal.TryGetValue(MigrationID(node, "accAreaFID"), out balance);
                return type + "." + balance;
            }
            if (type == (int)TzTreeItemType.Comment)
                return type + "." + name;
            return type + "." + (string.IsNullOrEmpty(code) ? name : code);
        }

        /// <summary>Ein Text der Migrationsdatei (null, wenn die Spalte fehlt oder leer ist).</summary>
        static string MigrationValue(DataRow dr, string column)
        {
            return dr.Table.Columns.Contains(column) && !dr.IsNull(column) ? (string)dr[column] : null;
        }

        /// <summary>Eine ID einer Position (NULL: 0).</summary>
        static int MigrationID(DataRow node, string column)
        {
            return node[column] == DBNull.Value ? 0 : Convert.ToInt32(node[column]);
        }

        /// <summary>Setzt parentID einer Position in der Datenbank und in der Liste.</summary>
        TzCommandError MigrationSetChain(DataRow node, int groupID, int parentID, int accAreaFID)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.DataRow[TzCOATreeViewFilter.groupID].Value = node["groupID"] = groupID;
            dbm.DataRow[TzCOATreeViewFilter.parentID].Value = node["parentID"] = parentID;
            dbm.DataRow[TzCOATreeViewFilter.accAreaFID].Value = node["accAreaFID"] = accAreaFID;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzCOATreeViewFilter.groupID | TzCOATreeViewFilter.parentID | TzCOATreeViewFilter.accAreaFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, (int)node["coaTreeViewID"]);
            return dbm.dbUpdate();
        }

        /// <summary>Der Nachfolger von parentID in der Gruppe groupID (parentID 0: der erste der Gruppe).</summary>
        static DataRow MigrationFollower(DataTable nodes, int groupID, int parentID, DataRow except)
        {
            return nodes.Rows.Cast<DataRow>().FirstOrDefault(r => !ReferenceEquals(r, except) && MigrationID(r, "groupID") == groupID
                && (parentID > 0 ? MigrationID(r, "parentID") == parentID : MigrationID(r, "parentID") <= 0));
        }

        /// <summary>Löst die Position aus ihrer Gruppe: ihr Nachfolger erhält ihren Vorgänger.</summary>
        TzCommandError MigrationUnlink(DataTable nodes, DataRow item)
        {
            int id = (int)item["coaTreeViewID"];
            DataRow next = nodes.Rows.Cast<DataRow>().FirstOrDefault(r => !ReferenceEquals(r, item) && MigrationID(r, "parentID") == id
                && MigrationID(r, "groupID") == MigrationID(item, "groupID"));
            if (next == null)
                return TzCommandError.NoError;
            return MigrationSetChain(next, MigrationID(next, "groupID"), MigrationID(item, "parentID"), MigrationID(next, "accAreaFID"));
        }

        /// <summary>
        /// Fügt die Position in die Gruppe group nach der Position parent ein (ohne Vorgänger in der Gruppe als erste);
        /// den Kontobereich nimmt sie wie im Client von der Gruppe, sonst vom Vorgänger.
        /// </summary>
        TzCommandError MigrationLink(DataTable nodes, DataRow item, DataRow group, DataRow parent)
        {
            int groupID = group == null ? 0 : (int)group["coaTreeViewID"];
            if (parent != null && (ReferenceEquals(parent, item) || MigrationID(parent, "groupID") != groupID))
                parent = null;
            int parentID = parent == null ? 0 : (int)parent["coaTreeViewID"];
            int accAreaFID = group != null ? MigrationID(group, "accAreaFID") : parent != null ? MigrationID(parent, "accAreaFID") : MigrationID(item, "accAreaFID");

            DataRow follower = MigrationFollower(nodes, groupID, parentID, item);
            TzCommandError err = MigrationSetChain(item, groupID, parentID, accAreaFID);
            if (err != TzCommandError.NoError || follower == null) return err;
            return MigrationSetChain(follower, groupID, (int)item["coaTreeViewID"], MigrationID(follower, "accAreaFID"));
        }

        /// <summary>
        /// Legt eine neue Position an (wie bllNewCOATreeItem): Vorzeichen aus der Gruppe, ein Konto mit seinem Konto
        /// und einer Saldozeile je Geschäftsjahr (NewCOATreeItemAccount).
        /// </summary>
        TzCommandError MigrationNewItem(DataTable nodes, int coaFID, int type, string code, string name,
            DataRow group, DataRow parent, out DataRow item)
        {
            item = null;
            int groupID = group == null ? 0 : (int)group["coaTreeViewID"];
            DataRow near = group ?? parent ?? MigrationFollower(nodes, groupID, 0, null) ?? nodes.Rows.Cast<DataRow>().FirstOrDefault();
            if (near == null)
                return TzCommandError.COA_TREE_CANT_FIND_ITEM;

            TzDataRow node = new TzDataRow(TzTable.COATreeView);
            node.ID = -1;
            node[TzCOATreeViewFilter.coaFID].Value = coaFID;
            node[TzCOATreeViewFilter.accAreaFID].Value = MigrationID(near, "accAreaFID");
            node[TzCOATreeViewFilter.type].Value = (byte)type;
            node[TzCOATreeViewFilter.groupID].Value = groupID;
            node[TzCOATreeViewFilter.parentID].Value = 0;
            node[TzCOATreeViewFilter.code].Value = code ?? string.Empty;
            node[TzCOATreeViewFilter.name].Value = name ?? string.Empty;
            if (group != null)
                node[TzCOATreeViewFilter.isCredit].Value = group["isCredit"];
            node[TzCOATreeViewFilter.userFID].Value = UserID;
            node[TzCOATreeViewFilter.modifyDate].Value = DateTime.Now;
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.DataRow = node;
            dbm.SelFlt = dbm.SelFlt.Empty;
            dbm.FrnFlt = dbm.FrnFlt.Empty;
            TzCommandError err = dbm.dbInsert();
            if (err != TzCommandError.NoError) return err;
            int nodeID = node.ID;

            if (type == (int)TzTreeItemType.Account)
            {
                err = NewCOATreeItemAccount(dbm, nodeID, MigrationID(near, "accAreaFID"));
                if (err != TzCommandError.NoError) return err;
            }

            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, nodeID);
            DataTable inserted = null;
            err = dbm.dbSelect(out inserted);
            if (err != TzCommandError.NoError) return err;
            if (inserted.Rows.Count != 1)
                return TzCommandError.COA_TREE_CANT_FIND_ITEM;
            nodes.ImportRow(inserted.Rows[0]);
            item = nodes.Rows[nodes.Rows.Count - 1];

            return MigrationLink(nodes, item, group, parent);
        }

        #endregion
    }
}
