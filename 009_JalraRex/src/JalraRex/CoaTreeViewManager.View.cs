using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Ein Kontenplan-Baum für die Ansicht des Kontenplans (CMD_COA_TREEVIEWS_GET = COAView, 015 TzCOATreeView.GetCoaTreeView):
    /// bllGetCOATreeView aus CoaTreeViewManager.cs hierher verschoben und an dieses Schema angepasst. Anders als
    /// CMD_COA_TREEVIEWS_GET_TREE (alle Bäume eines Mandanten mit Salden) liefert er die Knoten eines Kontenplans in
    /// einem Kontenbereich und den Zustand (offen/zu) der Gruppen in einer Ansicht. Die Reihenfolge bildet SortCOATree
    /// (dort CoaTreeBuilder.Sort, nicht im Build); Kontotyp und "inaktiv" kommen aus dem Konto des Knotens (dort
    /// Fremdfelder eines anderen Schemas); dieses Schema kennt nur Kontoknoten, keine Steuer-, Währungs- oder
    /// Kostenträgerknoten, deren Rechte dort geprüft werden.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOATreeView
        /// </summary>
        internal TzCommandError bllGetCOATreeView()
        {
            // die Datenansicht des Kontenplans (015 TzCOATreeViewDVManager) fragt unter demselben Befehl mit der Tabelle DataView
            if (!ds_in.Tables.Contains("COATreeView") && ds_in.Tables.Contains("DataView"))
                return TzDBDataViewManager.bllGet(this);
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaFID", "System.Int32", "coaViewFID", "System.Int32",
                "accAreaFID", "System.Int32", "isCoaTreeViewRequired", "System.Boolean", "IsShowInactivAccounts", "System.Boolean");
            if (err != TzCommandError.NoError) return err;

            DataRow input = ds_in.Tables["COATreeView"].Rows[0];
            bool generate = (bool)input["isCoaTreeViewRequired"];
            bool showInactive = (bool)input["IsShowInactivAccounts"];
            int coaViewFID = (int)input["coaViewFID"];
            int accAreaFID = (int)input["accAreaFID"];
            int coaFID = (int)input["coaFID"];

            bool adminBankAccounts = Access(TzAccessArea.Bank_Accounts, TzAccessMethod.Read);

            // Knoten des Kontenplans im Kontenbereich
            TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.Equal, coaFID);
            dbMan.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.Equal, accAreaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.coaTreeViewID);
            DataTable coaTreeView = null;
            err = dbMan.dbSelect(out coaTreeView);
            if (err != TzCommandError.NoError) return err;

            List<int> treeIDs = (from DataRow r in coaTreeView.Rows select (int)r["coaTreeViewID"]).ToList();

            if (generate)
            {
                DataTable sorted = SortCOATree(coaTreeView);

                // Bilanz oder Erfolgsrechnung des Kontobereichs: der Client prüft damit den Kontotyp der Konten
                bool balanceOrNominal = false;
                dbMan = new TzDBManager(this) { Table = TzTable.AccountArea };
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzAccountAreaFilter.accAreaID | TzAccountAreaFilter.balanceOrNominal;
                dbMan.Criteria.Add(TzAccountAreaFilter.accAreaID, TzSQLOperator.Equal, accAreaFID);
                DataTable dtArea = null;
                err = dbMan.dbSelect(out dtArea);
                if (err != TzCommandError.NoError) return err;
                if (dtArea.Rows.Count > 0 && dtArea.Rows[0]["balanceOrNominal"] != DBNull.Value)
                    balanceOrNominal = (bool)dtArea.Rows[0]["balanceOrNominal"];

                // Kontotyp und "inaktiv" der Konten der Knoten
                sorted.Columns.Add("accTypeFID", typeof(int));
                sorted.Columns.Add("isInactiv", typeof(bool));
                sorted.Columns.Add("balanceOrNominal", typeof(bool));
                List<int> accountIDs = (from DataRow r in sorted.Rows where r["accountFID"] != DBNull.Value select (int)r["accountFID"]).Distinct().ToList();
                var accounts = new Dictionary<int, DataRow>();
                if (accountIDs.Count > 0)
                {
                    dbMan = new TzDBManager(this) { Table = TzTable.Account };
                    dbMan.SelFlt = dbMan.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.accTypeFID | TzAccountFilter.isInactiv;
                    dbMan.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.MultipleValuesIn, accountIDs);
                    DataTable dtAccounts = null;
                    err = dbMan.dbSelect(out dtAccounts);
                    if (err != TzCommandError.NoError) return err;
                    foreach (DataRow acc in dtAccounts.Rows)
                        accounts[(int)acc["accountID"]] = acc;
                }

                // Konten mit Spiegelknoten (AccountMirror auf dasselbe Konto): der Client wählt danach das Bild des Knotens
                sorted.Columns.Add("hasMirror", typeof(bool));
                List<int> mirrored = (from DataRow r in sorted.Rows where (TzTreeItemType)Convert.ToInt32(r["type"]) == TzTreeItemType.AccountMirror
                                      && r["accountFID"] != DBNull.Value select (int)r["accountFID"]).ToList();

                // Konten ohne Recht und inaktive Konten (ausser auf Wunsch) fallen weg
                for (int i = 0; i < sorted.Rows.Count; )
                {
                    DataRow row = sorted.Rows[i];
                    row["balanceOrNominal"] = balanceOrNominal;
                    row["hasMirror"] = row["accountFID"] != DBNull.Value && mirrored.Contains((int)row["accountFID"]);
                    DataRow account = null;
                    if (row["accountFID"] != DBNull.Value)
                        accounts.TryGetValue((int)row["accountFID"], out account);
                    if (account != null)
                    {
                        row["accTypeFID"] = account["accTypeFID"];
                        row["isInactiv"] = account["isInactiv"] != DBNull.Value && (bool)account["isInactiv"];
                    }

                    if ((TzTreeItemType)Convert.ToInt32(row["type"]) == TzTreeItemType.Account)
                    {
                        if (!adminBankAccounts || (!showInactive && row["isInactiv"] != DBNull.Value && (bool)row["isInactiv"]))
                        {
                            sorted.Rows.RemoveAt(i);
                            continue;
                        }
                    }

                    // ohne Gruppe (groupID NULL): der Client hängt Knoten mit groupID 0 an die oberste Ebene
                    if (row["groupID"] == DBNull.Value)
                        row["groupID"] = 0;
                    i++;
                }

                AddOutTable(sorted, null, true);
            }

            // Zustand der Gruppen in der Ansicht: der Client liest coaTreeViewFID und state
            if (Access(TzAccessArea.Write_Chart_of_Accounts, TzAccessMethod.Read))
            {
                DataTable coaTreeViewState = null;
                if (treeIDs.Count > 0)
                {
                    dbMan = new TzDBManager(this) { Table = TzTable.COATreeViewState };
                    dbMan.SelFlt = dbMan.SelFlt.All;
                    dbMan.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.Equal, coaViewFID);
                    dbMan.Criteria.Add(TzCOATreeViewStateFilter.coaTreeViewFID, TzSQLOperator.MultipleValuesIn, treeIDs);
                    err = dbMan.dbSelect(out coaTreeViewState);
                    if (err != TzCommandError.NoError) return err;
                }
                else
                    coaTreeViewState = new TzDataTable(TzTable.COATreeViewState).Export();
                coaTreeViewState.TableName = "COATreeViewState";
                coaTreeViewState.Columns.Add("state", typeof(bool));
                foreach (DataRow row in coaTreeViewState.Rows)
                    row["state"] = row["isExpanded"] != DBNull.Value && (bool)row["isExpanded"];

                AddOutTable(coaTreeViewState, null, true);
            }

            return err;
        }
    }
}
