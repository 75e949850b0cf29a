using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Zählermodus des Kontenplan-Baums (015 TzCOATreeView.EnterToCounterMode, ProcessCounterMode): die Einträge eines
    /// Zählers lesen (CMD_COA_COUNTER_DETAILS_GET = COAViewCounterInfo, bllGetCOACounter aus
    /// JalraRex/General/TzNetClient.BLL.cs) und einen Eintrag setzen (CMD_COA_COUNTER_DETAIL_SET = COASetCOACounter,
    /// bllSetCOACounter aus TZSLIB/TzNetClient.COA.cs, nicht im Build: typeIsNegative und COAItemManager eines anderen Schemas).
    /// Hier hat CounterDetail die Spalte state (true zählt plus, false minus, wie TzCOABaseReport.CalculateCounterBalance
    /// rechnet); der Client schickt den neuen Zustand als TzTreeItemState: UserRequired plus, UserNotAllowed minus,
    /// UserIgnored nimmt den Eintrag aus dem Zähler. Die Antwort: die Zeile mit dem Saldo des Zählers (balance).
    /// </summary>
    partial class TzNetClient
    {
        internal TzCommandError bllGetCOACounter()
        {
            TzCommandError errorResult = CheckOnInputValues(ds_in, "CounterDetail", 1, "counterFID", "System.Int32");
            if (errorResult != TzCommandError.NoError)
                return errorResult;

            var counterFid = (int)ds_in.Tables["CounterDetail"].Rows[0]["counterFID"];

            DataTable counterItem;
            errorResult = ReadClientCOATreeItem(counterFid, TzCommandError.DataUnavailable, TzCommandError.DataUnavailable, out counterItem);
            if (errorResult != TzCommandError.NoError)
                return errorResult;

            TzDBManager Manager = new TzDBManager(this, TzTable.CounterDetail);
            Manager.SelFlt = Manager.SelFlt.All;
            Manager.Criteria.Add(TzCounterDetailFilter.CounterFID, TzSQLOperator.Equal, counterFid);

            DataTable dtCounter = null;
            errorResult = Manager.dbSelect(out dtCounter);
            if (errorResult != TzCommandError.NoError)
                return errorResult;

            dtCounter.TableName = "CounterDetail";
            AddOutTable(dtCounter, null, true);
            return errorResult;
        }

        internal TzCommandError bllSetCOACounter()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CounterDetail", 1,
                "coaTreeViewFID", "System.Int32", "counterFID", "System.Int32", "state", "System.Int32");
            if (error != TzCommandError.NoError)
                return error;

            DataRow row = ds_in.Tables["CounterDetail"].Rows[0];
            int counterFID = (int)row["counterFID"];
            int coaTreeViewFID = (int)row["coaTreeViewFID"];
            TzTreeItemState state = (TzTreeItemState)(int)row["state"];
            if (counterFID == coaTreeViewFID)
                return TzCommandError.COA_SelfParent;

            // Zähler und Eintrag: Knoten eines Kontenplans dieses Mandanten, im selben Kontenplan und Kontenbereich
            DataTable counter, item;
            error = ReadClientCOATreeItem(counterFID, TzCommandError.DataUnavailable, TzCommandError.DataUnavailable, out counter);
            if (error != TzCommandError.NoError)
                return error;
            error = ReadClientCOATreeItem(coaTreeViewFID, TzCommandError.DataUnavailable, TzCommandError.DataUnavailable, out item);
            if (error != TzCommandError.NoError)
                return error;
            if (!Equals(counter.Rows[0]["coaFID"], item.Rows[0]["coaFID"]) || !Equals(counter.Rows[0]["accAreaFID"], item.Rows[0]["accAreaFID"]))
                return TzCommandError.OneOrMoreInputValuesAreIncorrect;

            TzDBManager dataMan = new TzDBManager(this) { Table = TzTable.CounterDetail };
            dataMan.SelFlt = dataMan.SelFlt.Empty | TzCounterDetailFilter.counterDetID;
            dataMan.Criteria.Add(TzCounterDetailFilter.counterFID, TzSQLOperator.EqualTo, counterFID);
            dataMan.Criteria.Add(TzCounterDetailFilter.coaTreeViewFID, TzSQLOperator.EqualTo, coaTreeViewFID);
            DataTable dt = null;
            error = dataMan.dbSelect(out dt);
            if (error != TzCommandError.NoError)
                return error;
            int counterDetID = dt.Rows.Count == 1 ? (int)dt.Rows[0]["counterDetID"] : -1;

            if (state == TzTreeItemState.UserIgnored)
            {
                if (counterDetID != -1)
                {
                    dataMan = new TzDBManager(this) { Table = TzTable.CounterDetail };
                    dataMan.Criteria.Add(TzCounterDetailFilter.counterDetID, TzSQLOperator.EqualTo, counterDetID);
                    error = dataMan.dbDelete();
                    if (error != TzCommandError.NoError)
                        return error;
                }
            }
            else
            {
                //Try update, if no counter exists insert !
                dataMan = new TzDBManager(this) { Table = TzTable.CounterDetail };
                dataMan.DataRow[TzCounterDetailFilter.counterFID].Value = counterFID;
                dataMan.DataRow[TzCounterDetailFilter.coaTreeViewFID].Value = coaTreeViewFID;
                dataMan.DataRow[TzCounterDetailFilter.state].Value = state == TzTreeItemState.UserRequired;
                if (counterDetID == -1)
                    error = dataMan.dbInsert();
                else
                {
                    dataMan.UpdFlt = dataMan.UpdFlt.Empty | TzCounterDetailFilter.state;
                    dataMan.Criteria.Add(TzCounterDetailFilter.counterDetID, TzSQLOperator.EqualTo, counterDetID);
                    error = dataMan.dbUpdate();
                }
                if (error != TzCommandError.NoError)
                    return error;
            }

            decimal balance;
            error = GetCounterBalance(counterFID, new List<int>(), out balance);
            if (error != TzCommandError.NoError)
                return error;

            var dtOut = ds_in.Tables["CounterDetail"].Copy();
            dtOut.Columns.Add("balance", typeof(decimal));
            dtOut.Rows[0]["balance"] = balance;
            AddOutTable(dtOut, null, true);
            return error;
        }

        /// <summary>
        /// Saldo eines Zählers im Geschäftsjahr: die Salden seiner Einträge (Konto, Gruppe mit ihren Konten, Zähler) mit dem
        /// Vorzeichen ihres state (dort COAItemManager.SetRootItem/Balance); ein Zähler, der sich selbst zählt, zählt nicht mit.
        /// </summary>
        TzCommandError GetCounterBalance(int counterFID, List<int> usedCounters, out decimal balance)
        {
            balance = 0m;
            usedCounters.Add(counterFID);
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.CounterDetail };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCounterDetailFilter.coaTreeViewFID | TzCounterDetailFilter.state;
            dbm.Criteria.Add(TzCounterDetailFilter.counterFID, TzSQLOperator.EqualTo, counterFID);
            DataTable details = null;
            TzCommandError err = dbm.dbSelect(out details);
            if (err != TzCommandError.NoError || details.Rows.Count == 0)
                return err;

            DataTable nodes;
            err = ReadCOATreeItemNodes(TzCOATreeViewFilter.coaTreeViewID, counterFID, out nodes);
            if (err != TzCommandError.NoError)
                return err;
            err = ReadCOATreeItemNodes(TzCOATreeViewFilter.coaFID, (int)nodes.Rows[0]["coaFID"], out nodes);
            if (err != TzCommandError.NoError)
                return err;

            foreach (DataRow detail in details.Rows)
            {
                DataRow node = nodes.Rows.Cast<DataRow>().FirstOrDefault(r => (int)r["coaTreeViewID"] == (int)detail["coaTreeViewFID"]);
                if (node == null)
                    continue;
                TzTreeItemType type = (TzTreeItemType)Convert.ToInt32(node["type"]);
                decimal amount = 0m;
                if (type == TzTreeItemType.Counter)
                {
                    if (usedCounters.Contains((int)node["coaTreeViewID"]))
                        continue;
                    err = GetCounterBalance((int)node["coaTreeViewID"], new List<int>(usedCounters), out amount);
                    if (err != TzCommandError.NoError)
                        return err;
                }
                else
                {
                    List<int> accountIDs = type == TzTreeItemType.AccountGroup ? GroupAccounts(nodes, (int)node["coaTreeViewID"])
                        : node["accountFID"] == DBNull.Value ? new List<int>() : new List<int> { (int)node["accountFID"] };
                    DataTable itemBalance;
                    err = GetCOATreeItemBalance(accountIDs, out itemBalance);
                    if (err != TzCommandError.NoError)
                        return err;
                    amount = (decimal)itemBalance.Rows[0]["balance"];
                }
                balance += (bool)detail["state"] ? amount : -amount;
            }
            return err;
        }
    }
}
