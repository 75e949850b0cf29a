using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Die Kontenpläne des gewählten Mandanten mit ihren Ansichten und Kontenbereichen (CMD_COA_LIST_GET =
    /// DashboardCOA_OverviewList, 015 TzCOATree.GetCOAList): der Kontenplan-Baum der Kontenplan-Seite zeigt je
    /// Kontenplan einen Knoten mit seinen Ansichten und je Kontenbereich eine Seite. Tabellen COA, COAView, AccountArea.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOAList
        /// </summary>
        internal TzCommandError bllGetCOAList()
        {
            // Kontenpläne des Mandanten
            TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.COA };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbMan.Order.Add(TzCOAFilter.coaID);
            DataTable coa = null;
            TzCommandError err = dbMan.dbSelect(out coa);
            if (err != TzCommandError.NoError) return err;
            coa.TableName = "COA";

            // ihre Ansichten
            List<int> coaIDs = (from DataRow r in coa.Rows select (int)r["coaID"]).ToList();
            DataTable coaView = null;
            if (coaIDs.Count > 0)
            {
                dbMan = new TzDBManager(this) { Table = TzTable.COAView };
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, coaIDs);
                dbMan.Order.Add(TzCOAViewFilter.coaViewID);
                err = dbMan.dbSelect(out coaView);
                if (err != TzCommandError.NoError) return err;
            }
            else
                coaView = new TzDataTable(TzTable.COAView).Export();
            coaView.TableName = "COAView";

            // Kontenbereiche des Mandanten (je einer eine Seite des Baums)
            dbMan = new TzDBManager(this) { Table = TzTable.AccountArea };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbMan.Order.Add(TzAccountAreaFilter.accAreaID);
            DataTable accountArea = null;
            err = dbMan.dbSelect(out accountArea);
            if (err != TzCommandError.NoError) return err;
            accountArea.TableName = "AccountArea";

            AddOutTable(coa, null, true);
            AddOutTable(coaView, null, true);
            AddOutTable(accountArea, null, true);
            return err;
        }
    }
}
