using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenplan und Kontenbereich speichern, wie 024 TzClientManager.SaveCOA (CMD_COA_SAVE, Tabelle COA) und
    /// SaveAccountArea (CMD_COA_ACCOUNTAREA_SAVE, Tabelle AccountArea; so schickt sie auch 015 TzAccAreaWizard) sie
    /// schicken: die Zeile geht wie in OnMDZipCode.bllSave über TzDataManager.ImportLocalRow (Tabellenmanager TzCOAManager,
    /// TzAccountAreaManager) in den aktuellen Mandanten und kommt mit ihrer ID zurück. Ein neuer Mandant
    /// (CMD_CLIENT_NEW) bekommt so seinen Hauptkontenplan und seine Kontenbereiche, bevor CMD_ACCOUNT_NEW Konten anlegt.
    /// (bllSaveCoa in JalraRex/TzNetClient.COAMethods.cs ist gegen ein anderes Schema geschrieben und nicht im Build.)
    /// Der Kontenplan-Assistent (015 TzFormCOAWizard, "Kopie von") schickt den neuen Kontenplan mit templateFID (FRN_COA_ID):
    /// dann bekommt er, wie in bllSaveCoa, eine Kopie des Baums, der Zählerdetails, der Ansichten mit ihren Zuständen und der
    /// Zuordnungen dieses Kontenplans; die Antwort trägt auch die Ansichten des neuen (TzCOATree.NewCOA liest COA und COAView).
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSaveCOA()
        {
            DataTable input = GetDataTableIn(TzTable.COA);
            bool isNew = input != null && input.Rows.Count == 1 && new TzDataRow(input.Rows[0]).IsNew;
            int templateID = isNew && input.Columns.Contains("templateFID") && input.Rows[0]["templateFID"] != DBNull.Value
                ? Convert.ToInt32(input.Rows[0]["templateFID"]) : -1;
            if (isNew && input.Columns.Contains("isMaster"))
            {
                // wie in bllSaveCoa ist ein neuer Kontenplan neben dem Hauptkontenplan keiner (COAIsPermanent false); der
                // Assistent schickt die Vorgabe der Zeile (isMaster true)
                TzDBManager master = new TzDBManager(this) { Table = TzTable.COA };
                master.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, ClientID);
                master.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.Equal, true);
                int masters;
                TzCommandError e = master.dbCount(out masters);
                if (e != TzCommandError.OK)
                    return e;
                if (masters > 0)
                    input.Rows[0]["isMaster"] = false;
            }
            TzCommandError err = SaveLocalRow(TzTable.COA, TzFilter.EmptyFilter | TzCOAFilter.name);
            if (err != TzCommandError.OK || !isNew)
                return err;
            int coaID = (int)ds_out.Tables["COA"].Rows[0]["coaID"];
            if (templateID > 0)
            {
                err = CopyCOA(templateID, coaID);
                if (err != TzCommandError.OK)
                    return err;
            }

            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COAView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, coaID);
            DataTable views;
            err = dbm.dbSelect(out views);
            if (err != TzCommandError.OK)
                return err;
            views.TableName = "COAView";
            AddOutTable(views, null, true);
            return err;
        }

        /// <summary>
        /// Kopie des Kontenplans templateID in den neuen coaID (bllSaveCoa, "move subcoa"): die Knoten (Gruppe, Vorgänger und
        /// Vergleichsposition auf die Kopien umgestellt; Kontoknoten verweisen weiter auf ihre Konten), Zählerdetails, Ansichten,
        /// Zustände der Gruppen und Zuordnungen
        /// </summary>
        private TzCommandError CopyCOA(int templateID, int coaID)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COA };
            dbm.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.Equal, templateID);
            dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, ClientID);
            int count;
            TzCommandError err = dbm.dbCount(out count);
            if (err != TzCommandError.OK)
                return err;
            if (count == 0)
                return TzCommandError.COA_DOES_NOT_EXIST;

            var nodeIDs = new Dictionary<int, int>();
            DataTable nodes;
            err = CopyCOARows(TzTable.COATreeView, TzCOATreeViewFilter.coaFID, new List<int> { templateID }, nodeIDs, out nodes,
                new Dictionary<Enum, object> { { TzCOATreeViewFilter.coaFID, coaID } }, null);
            if (err != TzCommandError.OK || nodeIDs.Count == 0)
                return err;
            // Gruppe, Vorgänger und Vergleichsposition der Kopien: die kopierten Knoten
            foreach (TzDataRow node in nodes.Rows.Cast<DataRow>().Select(r => new TzDataRow(r)))
            {
                Enum[] links = { TzCOATreeViewFilter.groupID, TzCOATreeViewFilter.parentID, TzCOATreeViewFilter.compareFID };
                var update = links.Where(l => nodeIDs.ContainsKey(node[l].IntValue)).ToList();
                if (update.Count == 0)
                    continue;
                dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
                foreach (Enum link in update)
                {
                    dbm.DataRow[link].Value = nodeIDs[node[link].IntValue];
                    dbm.UpdFlt = dbm.UpdFlt | link;
                }
                dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.Equal, nodeIDs[node.ID]);
                err = dbm.dbUpdate();
                if (err != TzCommandError.OK)
                    return err;
            }

            List<int> templateNodes = nodeIDs.Keys.ToList();
            var viewIDs = new Dictionary<int, int>();
            DataTable copied;
            err = CopyCOARows(TzTable.CounterDetail, TzCounterDetailFilter.counterFID, templateNodes, null, out copied, null,
                new Dictionary<Enum, Dictionary<int, int>> { { TzCounterDetailFilter.counterFID, nodeIDs }, { TzCounterDetailFilter.coaTreeViewFID, nodeIDs } });
            if (err == TzCommandError.OK)
                err = CopyCOARows(TzTable.COAView, TzCOAViewFilter.coaFID, new List<int> { templateID }, viewIDs, out copied,
                    new Dictionary<Enum, object> { { TzCOAViewFilter.coaFID, coaID } }, null);
            if (err == TzCommandError.OK && viewIDs.Count > 0)
            {
                // die Ansicht, die der Import jedem Kontenplan ohne Ansicht gibt (TzCOAViewManager.PostImport), weicht den kopierten
                dbm = new TzDBManager(this) { Table = TzTable.COAView };
                dbm.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, coaID);
                dbm.Criteria.Add(TzCOAViewFilter.coaViewID, TzSQLOperator.NOT_IN, viewIDs.Values.ToList());
                err = dbm.dbDelete();
            }
            if (err == TzCommandError.OK && viewIDs.Count > 0)
                err = CopyCOARows(TzTable.COATreeViewState, TzCOATreeViewStateFilter.coaViewFID, viewIDs.Keys.ToList(), null, out copied, null,
                    new Dictionary<Enum, Dictionary<int, int>> { { TzCOATreeViewStateFilter.coaViewFID, viewIDs }, { TzCOATreeViewStateFilter.coaTreeViewFID, nodeIDs } });
            if (err == TzCommandError.OK)
                err = CopyCOARows(TzTable.Assignment, TzAssignmentFilter.coaTreeViewFID, templateNodes, null, out copied, null,
                    new Dictionary<Enum, Dictionary<int, int>> { { TzAssignmentFilter.coaTreeViewFID, nodeIDs } });
            return err;
        }

        /// <summary>
        /// Die Zeilen der Tabelle, deren Spalte key einen der Werte hat, als neue Zeilen: feste Werte aus values, Verweise auf
        /// kopierte Zeilen nach remap (Spalte: alte ID, neue ID); newIDs bekommt zu jeder alten ID die neue
        /// </summary>
        private TzCommandError CopyCOARows(TzTable table, Enum key, List<int> keys, Dictionary<int, int> newIDs, out DataTable rows,
            Dictionary<Enum, object> values, Dictionary<Enum, Dictionary<int, int>> remap)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = table };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(key, TzSQLOperator.In, keys);
            TzCommandError err = dbm.dbSelect(out rows);
            if (err != TzCommandError.OK)
                return err;
            foreach (DataRow row in rows.Rows)
            {
                TzDataRow copy = new TzDataRow(table);
                foreach (DataColumn column in rows.Columns)
                    if (copy.Contains(column.ColumnName))
                        copy[column.ColumnName].Value = row[column];
                copy.ID = -1;
                if (values != null)
                    foreach (var value in values)
                        copy[value.Key].Value = value.Value;
                if (remap != null)
                    foreach (var link in remap)
                        if (link.Value.ContainsKey(copy[link.Key].IntValue))
                            copy[link.Key].Value = link.Value[copy[link.Key].IntValue];
                dbm = new TzDBManager(this) { Table = table, DataRow = copy };
                err = dbm.dbInsert();
                if (err != TzCommandError.OK)
                    return err;
                if (newIDs != null)
                    newIDs[new TzDataRow(row).ID] = copy.ID;
            }
            return err;
        }

        internal TzCommandError bllSaveAccountArea()
        {
            return SaveLocalRow(TzTable.AccountArea, TzFilter.EmptyFilter | TzAccountAreaFilter.name);
        }

        /// <summary>
        /// Speichert die eine Zeile der Tabelle aus der Anfrage (neu oder geändert, nach dem Recht dazu) und gibt sie zurück
        /// </summary>
        private TzCommandError SaveLocalRow(TzTable table, TzFilter required)
        {
            TzCommandError err = TzDataManager.CheckInputValues(this, table, 1, required);
            if (err != TzCommandError.OK)
                return err;

            TzDataRow row = new TzDataRow(GetDataTableIn(table).Rows[0]);
            if (!Access(row.IsNew ? TzAccessMethod.New : TzAccessMethod.Edit))
                return TzCommandError.NoRight;

            err = new TzDataManager(this, true).ImportLocalRow(row);
            if (err != TzCommandError.OK)
                return err;

            AddOutTable(row.ExportToDataTable(), null, true);
            return err;
        }
    }
}
