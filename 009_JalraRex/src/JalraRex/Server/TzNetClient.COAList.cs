using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenpläne des aktuellen Mandanten für den Kontenplan-Baum des PelvaTor (CMD_COA_LIST_GET, 015 TzCOATree.GetCOAList):
    /// die Kontenpläne (Tabelle COA, der Hauptkontenplan zuerst), ihre Ansichten (COAView) und die Kontenbereiche
    /// (AccountArea) des Mandanten; die Spalten wie in bllGetCOATree (CoaTreeViewManager.Tree.cs).
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetCOAList()
        {
            TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.COA };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbMan.Order.Add(TzCOAFilter.isMaster, SortOrder.Descending);
            dbMan.Order.Add(TzCOAFilter.name, SortOrder.Ascending);
            DataTable coa = null;
            TzCommandError err = dbMan.dbSelect(out coa);
            if (err != TzCommandError.NoError) return err;
            coa.TableName = "COA";

            var coaIDs = new System.Collections.Generic.List<int>();
            foreach (DataRow r in coa.Rows)
                coaIDs.Add((int)r["coaID"]);
            DataTable coaView = new TzDataTable(TzTable.COAView).Export();
            if (coaIDs.Count > 0)
            {
                dbMan = new TzDBManager(this) { Table = TzTable.COAView };
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, coaIDs);
                dbMan.Order.Add(TzCOAViewFilter.name, SortOrder.Ascending);
                err = dbMan.dbSelect(out coaView);
                if (err != TzCommandError.NoError) return err;
            }
            coaView.TableName = "COAView";

            dbMan = new TzDBManager(this) { Table = TzTable.AccountArea };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbMan.Order.Add(TzAccountAreaFilter.name, SortOrder.Ascending);
            DataTable accArea = null;
            err = dbMan.dbSelect(out accArea);
            if (err != TzCommandError.NoError) return err;
            accArea.TableName = "AccountArea";

            AddOutTable(coa, null, true);
            AddOutTable(coaView, null, true);
            AddOutTable(accArea, null, true);
            return err;
        }
    }
}
