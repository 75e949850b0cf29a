using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Geöffnete und geschlossene Gruppen des Kontenplan-Baums speichern (CMD_COA_TREEVIEW_STATE = COATreeViewStateProcessing,
    /// 015 TzCOATreeView.StateProcessing vor dem Neuladen des Baums und beim Verlassen der Seite): bllStateCOATreeView aus
    /// Server_FenvaVik/JalraRex/TzNetClient.cs (nicht im Build: Spalten eines anderen Schemas, Access statt isExpanded,
    /// Gruppen als COAViewGroup) an dieses Schema angepasst. Der Client schickt die Tabelle COATreeViewState (coaViewFID,
    /// coaTreeViewFID, state), dazu Client (GUID), COAView (coaViewID) und AccountArea (accAreaID). Die Umleitung auf die
    /// Datenbank eines anderen Mandanten (DOAS) entfällt: hier liegen alle Mandanten in einer Datenbank; die Knoten müssen
    /// Knoten eines Kontenplans dieses Mandanten sein (sonst Doas wie dort). Die Antwort: die Zustände der Ansicht im
    /// Kontenbereich (TzCOATreeView.Manager_OnCOAStateCOATreeView).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// Zugriffs-States der COATreeView-Gruppen speichern
        /// </summary>
        internal TzCommandError bllStateCOATreeView()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "COATreeViewState", -1, "coaTreeViewFID", "System.Int32",
                "coaViewFID", "System.Int32", "state", "System.Boolean");
            if (error != TzCommandError.NoError)
                return error;
            DataTable reqCOATreeViewStates = ds_in.Tables["COATreeViewState"];
            if (reqCOATreeViewStates.Rows.Count == 0)
                return TzCommandError.NoError;

            // COAView
            int coaviewid = -1;
            DataTable dt_COAView = ds_in.Tables["COAView"];
            if (dt_COAView != null && dt_COAView.Rows.Count == 1)
                coaviewid = (int)dt_COAView.Rows[0]["coaViewID"];
            // AccountArea
            int accareaid = -1;
            DataTable dt_AccountArea = ds_in.Tables["AccountArea"];
            if (dt_AccountArea != null && dt_AccountArea.Rows.Count == 1)
                accareaid = (int)dt_AccountArea.Rows[0]["accAreaID"];

            // die Kontenpläne des Mandanten
            TzDBManager manCOAViewState = new TzDBManager(this) { Table = TzTable.COA };
            manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOAFilter.coaID;
            manCOAViewState.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.EqualTo, ClientID);
            DataTable coas = null;
            error = manCOAViewState.dbSelect(out coas);
            if (error != TzCommandError.NoError)
                return error;
            List<int> coaIDs = coas.Rows.Cast<DataRow>().Select(r => (int)r["coaID"]).ToList();
            if (coaIDs.Count == 0)
                return TzCommandError.Doas;

            // je Ansicht: der letzte Zustand eines Knotens gilt
            foreach (var group in reqCOATreeViewStates.Rows.Cast<DataRow>().GroupBy(r => (int)r["coaViewFID"]))
            {
                int groupkey = group.Key;
                Dictionary<int, DataRow> dictRows = new Dictionary<int, DataRow>();
                foreach (DataRow row in group)
                    dictRows[(int)row["coaTreeViewFID"]] = row;
                List<int> ids = dictRows.Keys.ToList();

                manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeView };
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID;
                manCOAViewState.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.MultipleValuesIn, ids);
                manCOAViewState.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, coaIDs);
                DataTable existingcoaview = null;
                error = manCOAViewState.dbSelect(out existingcoaview);
                if (error != TzCommandError.NoError)
                    return error;
                if (existingcoaview.Rows.Count != ids.Count)
                    return TzCommandError.Doas;

                manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeViewState };
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewStateFilter.coaStateID | TzCOATreeViewStateFilter.coaTreeViewFID;
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.EqualTo, groupkey);
                manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.coaTreeViewFID, TzSQLOperator.MultipleValuesIn, ids);
                DataTable dataCoaViews = null;
                error = manCOAViewState.dbSelect(out dataCoaViews);
                if (error != TzCommandError.NoError)
                    return error;

                foreach (DataRow item in dataCoaViews.Rows)
                {
                    int id = (int)item["coaTreeViewFID"];
                    if (!ids.Remove(id))
                        continue;
                    manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeViewState };
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.isExpanded].Value = dictRows[id]["state"];
                    manCOAViewState.UpdFlt = manCOAViewState.UpdFlt.Empty | TzCOATreeViewStateFilter.isExpanded;
                    manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.coaStateID, TzSQLOperator.EqualTo, (int)item["coaStateID"]);
                    error = manCOAViewState.dbUpdate();
                    if (error != TzCommandError.NoError)
                        return error;
                }
                foreach (int id in ids)
                {
                    manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeViewState };
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.coaTreeViewFID].Value = id;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.coaViewFID].Value = groupkey;
                    manCOAViewState.DataRow[TzCOATreeViewStateFilter.isExpanded].Value = dictRows[id]["state"];
                    error = manCOAViewState.dbInsert();
                    if (error != TzCommandError.NoError)
                        return error;
                }
            }

            if (coaviewid != -1)
            {
                // COAViews an den Clienten senden: die Zustände der Knoten des Kontenbereichs
                manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeView };
                manCOAViewState.SelFlt = manCOAViewState.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID;
                manCOAViewState.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, coaIDs);
                if (accareaid != -1)
                    manCOAViewState.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.EqualTo, accareaid);
                DataTable areaNodes = null;
                error = manCOAViewState.dbSelect(out areaNodes);
                if (error != TzCommandError.NoError)
                    return error;
                List<int> nodeIDs = areaNodes.Rows.Cast<DataRow>().Select(r => (int)r["coaTreeViewID"]).ToList();

                DataTable dt_COATreeViewState = new TzDataTable(TzTable.COATreeViewState).Export();
                if (nodeIDs.Count > 0)
                {
                    manCOAViewState = new TzDBManager(this) { Table = TzTable.COATreeViewState };
                    manCOAViewState.SelFlt = manCOAViewState.SelFlt.All;
                    manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.EqualTo, coaviewid);
                    manCOAViewState.Criteria.Add(TzCOATreeViewStateFilter.coaTreeViewFID, TzSQLOperator.MultipleValuesIn, nodeIDs);
                    error = manCOAViewState.dbSelect(out dt_COATreeViewState);
                    if (error != TzCommandError.NoError)
                        return error;
                }
                dt_COATreeViewState.TableName = "COATreeViewState";
                AddOutTable(dt_COATreeViewState, null, true);
            }
            return error;
        }
    }
}
