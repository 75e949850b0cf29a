using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Einen Eintrag des Kontenplan-Baums verschieben (CMD_COA_TREEVIEW_MOVE = COAMove, 015 TzCOATreeView.OnItemDragged
    /// nach Ziehen und Ablegen): bllMoveCOATreeView aus dratelio/TzNetClient/TzNetClientNew/Root_Nodes/MoveCOATreeView.cs
    /// (nicht im Build: Baum eines anderen Schemas mit Nachfolger-Verweis CoaTreeViewIdDst) an dieses Schema angepasst.
    /// Der Client schickt die Tabelle COATreeView mit coaTreeViewID_Src (der Knoten), coaTreeViewID_Dst und action:
    /// action true: als erster in die Gruppe Dst (-1: an den Anfang der obersten Ebene), false: hinter den Knoten Dst
    /// in dessen Gruppe. Der Baum ist je Gruppe eine Kette (groupID die Gruppe, parentID der Vorgänger), je Kontenplan
    /// und Kontenbereich; der Knoten wird wie bei der Kontenplan-Migration aus seiner Kette gelöst und in die neue
    /// eingefügt (MigrationUnlink/MigrationLink). Eine Gruppe kommt nicht in sich selbst oder eine ihrer Gruppen (wie
    /// 015 TzCOATreeView.CheckRoot). Die Antwort ist die Zeile des verschobenen Knotens (TzCOATreeView.Manager_OnCOAMoveCOATreeView).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager MoveCOATreeView
        /// </summary>
        internal TzCommandError bllMoveCOATreeView()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaTreeViewID_Src", "System.Int32",
                "coaTreeViewID_Dst", "System.Int32", "action", "System.Boolean");
            if (err != TzCommandError.NoError) return err;
            DataRow input = ds_in.Tables["COATreeView"].Rows[0];
            int srcID = (int)input["coaTreeViewID_Src"];
            int dstID = (int)input["coaTreeViewID_Dst"];
            bool action = (bool)input["action"];
            if (srcID == -1) return TzCommandError.RtNoDataFound;

            // der Knoten gehört zu einem Kontenplan dieses Mandanten
            DataTable src;
            err = ReadClientCOATreeItem(srcID, TzCommandError.RtNoDataFound, TzCommandError.COA_DOES_NOT_EXIST, out src);
            if (err != TzCommandError.NoError) return err;

            // die Knoten seines Kontenplans im selben Kontenbereich
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID | TzCOATreeViewFilter.groupID | TzCOATreeViewFilter.parentID | TzCOATreeViewFilter.accAreaFID;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, (int)src.Rows[0]["coaFID"]);
            DataTable nodes = null;
            err = dbm.dbSelect(out nodes);
            if (err != TzCommandError.NoError) return err;
            int accAreaFID = MigrationID(src.Rows[0], "accAreaFID");
            foreach (DataRow r in nodes.Rows.Cast<DataRow>().Where(r => MigrationID(r, "accAreaFID") != accAreaFID).ToList())
                nodes.Rows.Remove(r);
            Func<int, DataRow> find = id => nodes.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["coaTreeViewID"] == id);
            DataRow item = find(srcID);

            DataRow group = null, parent = null;
            if (dstID != -1)
            {
                DataRow dst = find(dstID);
                if (dst == null) return TzCommandError.RtNoDataFound;
                if (action)
                    group = dst;
                else
                {
                    parent = dst;
                    group = find(MigrationID(dst, "groupID"));
                }
            }
            err = MigrationUnlink(nodes, item);
            if (err != TzCommandError.NoError) return err;
            err = MigrationLink(nodes, item, group, parent);
            if (err != TzCommandError.NoError) return err;

            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, srcID);
            DataTable outTable = null;
            err = dbm.dbSelect(out outTable);
            if (err != TzCommandError.NoError) return err;
            outTable.TableName = "COATreeView";
            AddOutTable(outTable, null, true);
            return err;
        }
    }
}
