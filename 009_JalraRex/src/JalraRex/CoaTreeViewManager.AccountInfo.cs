using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Angaben eines Kontos für Kopie und Spiegel (CMD_COA_ACCOUNTINFO_GET, 024 TzBaseClientManager.Query_COAAccountInfoGet
    /// aus 015 TzCOAAccountCopyEditor und TzCOAAccountMirrorEditor, wenn dort ein Konto gewählt wird). Aus den Aufrufern
    /// geschrieben: der Client schickt die Tabelle AccountInfo mit accountID; die Antwort ist Account (das Konto,
    /// TzCOAAccountInfo) und COATreeView (sein Knoten im Kontenplan: Name, Zeilen davor, Soll/Haben, Sichtbarkeit), aus
    /// denen der Editor die Felder der Kopie bzw. des Spiegels vorbelegt. Das Konto gehört einem Kontenplan des Mandanten.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOAAccountInfo
        /// </summary>
        internal TzCommandError bllGetCOAAccountInfo()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "AccountInfo", 1, "accountID", "System.Int32");
            if (err != TzCommandError.NoError) return err;
            int accountID = (int)ds_in.Tables["AccountInfo"].Rows[0]["accountID"];

            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Account };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, accountID);
            DataTable account = null;
            err = dbm.dbSelect(out account);
            if (err != TzCommandError.NoError) return err;
            if (account.Rows.Count != 1)
                return TzCommandError.RecordNotFound;

            // der Knoten des Kontos (Kontoknoten mit accountFID, sonst der, auf den das Konto zeigt)
            dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.coaTreeViewID;
            dbm.Criteria.Add(TzCOATreeViewFilter.type, TzSQLOperator.EqualTo, (byte)TzTreeItemType.Account);
            dbm.Criteria.Add(TzCOATreeViewFilter.accountFID, TzSQLOperator.EqualTo, accountID);
            DataTable nodes = null;
            err = dbm.dbSelect(out nodes);
            if (err != TzCommandError.NoError) return err;
            int nodeID = nodes.Rows.Count > 0 ? (int)nodes.Rows[0]["coaTreeViewID"]
                : account.Rows[0]["coaTreeViewFID"] == DBNull.Value ? -1 : (int)account.Rows[0]["coaTreeViewFID"];

            DataTable node;
            err = ReadClientCOATreeItem(nodeID, TzCommandError.RecordNotFound, TzCommandError.RecordNotFound, out node);
            if (err != TzCommandError.NoError) return err;

            account.TableName = "Account";
            node.TableName = "COATreeView";
            AddOutTable(account, null, true);
            AddOutTable(node, null, true);
            return err;
        }
    }
}
