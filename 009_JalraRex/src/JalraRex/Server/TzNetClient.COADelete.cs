using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenplan, Kontenplan-Ansicht und Kontenbereich löschen, wie 015 sie schickt: TzCOATree.DeleteCOA
    /// (CMD_COA_DELETE, Tabelle COA mit coaID) und DeleteCOAView (CMD_COA_VIEW_DELETE, Tabelle COAView mit coaViewID) aus dem
    /// Kontextmenü des Kontenplan-Bereichs, TzCOATreeView.DeleteCOAAccountArea (CMD_COA_ACCOUNTAREA_DELETE, Tabelle
    /// AccountArea) aus dem Kontextmenü der Seiten. Die Ansicht: bllDeleteCoaView aus JalraRex/General/TzNetClient.BLL.cs
    /// (nicht im Build), an dieses Schema angepasst (die Ansichten gehören hier zu einem Kontenplan, nicht zu einer WorkGroup).
    /// Kontenplan und Kontenbereich: in keinem Teil gefunden, aus den Aufrufern geschrieben; sie gehen wie die Stammdaten
    /// (OnMDZipCode.bllDelete) über TzRemover, der ablehnt, solange Knoten des Kontenplan-Baums sie nutzen.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllDeleteCOA()
        {
            DataTable coa;
            TzCommandError err = ReadClientRow(TzTable.COA, "coaID", TzCOAFilter.coaID, TzCOAFilter.clientFID, out coa);
            if (err != TzCommandError.NoError)
                return err;

            // die Ansichten des Kontenplans gehen mit ihm (unten), der Rest hält ihn (Knoten des Baums)
            err = new TzRemover(coa, new List<System.Enum> { TzTable.COAView }).Remove(this, ds_out);
            if (err != TzCommandError.NoError)
                return err;

            TzDBManager Manager = new TzDBManager(this) { Table = TzTable.COAView };
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.coaViewID;
            Manager.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, (int)coa.Rows[0]["coaID"]);
            DataTable views = null;
            err = Manager.dbSelect(out views);
            if (err != TzCommandError.NoError)
                return err;
            foreach (DataRow view in views.Rows)
            {
                err = DeleteCOAViewRows((int)view["coaViewID"]);
                if (err != TzCommandError.NoError)
                    return err;
            }

            AddOutTable(coa, null, true);
            return err;
        }

        /// <summary>
        /// Delete a COA View
        /// </summary>
        internal TzCommandError bllDeleteCoaView()
        {
            TzCommandError errorResult = CheckOnInputValues(ds_in, "COAView", 1, "coaViewID", "System.Int32");
            if (errorResult != TzCommandError.NoError)
                return errorResult;
            int viewID = (int)ds_in.Tables["COAView"].Rows[0]["coaViewID"];

            TzDBManager Manager = new TzDBManager(this) { Table = TzTable.COAView };
            Manager.SelFlt = Manager.SelFlt.Empty | TzCOAViewFilter.coaFID;
            Manager.Criteria.Add(TzCOAViewFilter.coaViewID, TzSQLOperator.Equal, viewID);
            DataTable DataTable = null;
            errorResult = Manager.dbSelect(out DataTable);
            if (errorResult != TzCommandError.NoError)
                return errorResult;
            if (DataTable.Rows.Count != 1)
                return TzCommandError.DoppeltUnique;

            int coaFID = (int)DataTable.Rows[0]["coaFID"];
            Manager = new TzDBManager(this) { Table = TzTable.COA };
            Manager.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.Equal, coaFID);
            Manager.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, ClientID);
            int coaCount;
            errorResult = Manager.dbCount(out coaCount);
            if (errorResult != TzCommandError.NoError)
                return errorResult;
            if (coaCount != 1)
                return TzCommandError.RecordNotFound;
            Manager = new TzDBManager(this) { Table = TzTable.COAView };
            Manager.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.Equal, coaFID);
            int WorkgroupCount;
            errorResult = Manager.dbCount(out WorkgroupCount);
            if (errorResult != TzCommandError.NoError)
                return errorResult;
            if (WorkgroupCount <= 1)
                return TzCommandError.LastCOAView;

            errorResult = DeleteCOAViewRows(viewID);
            if (errorResult != TzCommandError.NoError)
                return errorResult;

            AddOutTable(ds_in.Tables["COAView"].Copy(), null, true);
            return errorResult;
        }

        internal TzCommandError bllDeleteAccountArea()
        {
            DataTable area;
            TzCommandError err = ReadClientRow(TzTable.AccountArea, "accAreaID", TzAccountAreaFilter.accAreaID, TzAccountAreaFilter.clientFID, out area);
            if (err != TzCommandError.NoError)
                return err;

            err = new TzRemover(area).Remove(this, ds_out);
            if (err != TzCommandError.NoError)
                return err;

            AddOutTable(area, null, true);
            return err;
        }

        /// <summary>Die Ansicht und die Zustände ihrer Gruppen löschen</summary>
        TzCommandError DeleteCOAViewRows(int viewID)
        {
            TzDBManager Manager = new TzDBManager(this) { Table = TzTable.COATreeViewState };
            Manager.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.Equal, viewID);
            TzCommandError errorResult = Manager.dbDelete();
            if (errorResult != TzCommandError.NoError)
                return errorResult;

            Manager = new TzDBManager(this) { Table = TzTable.COAView };
            Manager.Criteria.Add(TzCOAViewFilter.coaViewID, TzSQLOperator.Equal, viewID);
            return Manager.dbDelete();
        }

        /// <summary>Die Zeile der Anfrage (nach ihrem Schlüssel) aus der Datenbank, wenn sie zum aktuellen Mandanten gehört</summary>
        TzCommandError ReadClientRow(TzTable table, string keyName, System.Enum key, System.Enum clientColumn, out DataTable row)
        {
            row = null;
            string name = TzTableProvider.Instance.GetTableName(table);
            TzCommandError err = CheckOnInputValues(ds_in, name, 1, keyName, "System.Int32");
            if (err != TzCommandError.NoError)
                return err;

            TzDBManager Manager = new TzDBManager(this) { Table = table };
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(key, TzSQLOperator.Equal, (int)ds_in.Tables[name].Rows[0][keyName]);
            Manager.Criteria.Add(clientColumn, TzSQLOperator.Equal, ClientID);
            err = Manager.dbSelect(out row);
            if (err != TzCommandError.NoError)
                return err;
            if (row.Rows.Count != 1)
                return TzCommandError.RecordNotFound;
            row.TableName = name;
            return err;
        }
    }
}
