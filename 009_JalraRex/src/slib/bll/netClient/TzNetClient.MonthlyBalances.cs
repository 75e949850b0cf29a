using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Salden je Konto und Monat für die Formeln der Kennzahlen und der Geldflussrechnung (TzFRBaseReport,
    /// MethodsProvider_FCR): aus slib/bll/netClient/TzNetClient.cs hierher verschoben und an dieses Schema angepasst.
    /// Die Salden kommen aus TzReportCalculator (dort SqlQueries.Balance.dbGetMonthlyAccountBalances eines anderen
    /// Schemas), die Knoten des Hauptkontenplans wie im Kontenplan-Baum des Servers (SortCOATree, FillCOATreeBalances
    /// in CoaTreeViewManager.Tree.cs; dort COAItemManager.BuildCOA, der in keinem Teil steht).
    /// </summary>
    public partial class TzNetClient
    {
        /// <summary>
        ///     Deze functie geeft per rekening de saldi per maand weer tussen dateFrom en dateUntil,
        ///     samen met het overgedragen saldo, het eindsaldo, het gemiddelde, de helft van het verschil en het verschil.
        ///     Die Konten mit Haben-Saldo (Passiven und Ertrag) zeigen ihn positiv (TzReportCalculator, fixAccountSign).
        /// </summary>
        public TzCommandError GetMonthlyAccountBalances(int clientID, DateTime dateFrom, DateTime dateUntil, bool useDataView, out DataTable dtCOATreeView)
        {
            TzCommandError Error;
            TzDBManager dbMgr = new TzDBManager(this);

            dtCOATreeView = new DataTable("COATreeView");
            dtCOATreeView.Columns.Add("code", typeof(String));
            dtCOATreeView.Columns.Add("name", typeof(String));
            dtCOATreeView.Columns.Add("name2", typeof(String));
            dtCOATreeView.Columns.Add("balance", typeof(Decimal));
            dtCOATreeView.Columns.Add("balanceCF", typeof(Decimal));
            dtCOATreeView.Columns.Add("average", typeof(Decimal));
            dtCOATreeView.Columns.Add("average2", typeof(Decimal));
            dtCOATreeView.Columns.Add("difference", typeof(Decimal));

            DataTable dt = null;
            Error = OnAT.GetAccountTable(this, ref dt, clientID);
            if (Error != TzCommandError.Successful) return Error;
            ArrayList list = TableColumnToArray(dt, TzAccountFilter.ID);

            // Saldovortrag am Beginn (bei Aktiven und Passiven der Saldo vor dateFrom), dann der Saldo bis zu jedem Monatsende
            DataTable dt2 = null;
            Error = GetMonthlyBalances(clientID, list, dateFrom, dateFrom, useDataView, ref dt2);
            if (Error != TzCommandError.Successful) return Error;

            var columns = new Dictionary<string, Dictionary<int, decimal>>();
            columns["balanceCF"] = new Dictionary<int, decimal>();
            foreach (DataRow row in dt2.Rows)
                columns["balanceCF"][(int)row["accountID"]] = (decimal)row["balanceCF"];

            List<string> yearMonthList = new List<string>();
            int months = (dateUntil.Year - dateFrom.Year) * 12 + (dateUntil.Month - dateFrom.Month) + 1;
            DateTime currentTimeStamp = new DateTime(dateFrom.Year, dateFrom.Month, 1);
            DateTime endTimeStamp = new DateTime(dateUntil.Year, dateUntil.Month, 1);
            while (currentTimeStamp <= endTimeStamp)
            {
                string yearMonth = string.Format("{0}.{1}", currentTimeStamp.Year, currentTimeStamp.Month);
                yearMonthList.Add(yearMonth);
                dtCOATreeView.Columns.Add(yearMonth, typeof(Decimal));

                DateTime monthEnd = currentTimeStamp.AddMonths(1).AddDays(-1);
                DataTable dtMonth = null;
                Error = GetMonthlyBalances(clientID, list, dateFrom, monthEnd < dateUntil ? monthEnd : dateUntil, useDataView, ref dtMonth);
                if (Error != TzCommandError.Successful) return Error;
                columns[yearMonth] = new Dictionary<int, decimal>();
                foreach (DataRow row in dtMonth.Rows)
                    columns[yearMonth][(int)row["accountID"]] = (decimal)row["balance"];

                currentTimeStamp = currentTimeStamp.AddMonths(1);
            }
            columns["balance"] = columns[yearMonthList[yearMonthList.Count - 1]];

            TzDataTable dtCOA;
            dbMgr.Table = TzTable.COA;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzCOAFilter.ClientID, TzSQLOperator.Equal, clientID);
            // der Hauptkontenplan des Mandanten (dort TzCOAFilter.Short)
            dbMgr.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.Equal, true);
            Error = dbMgr.dbSelect(out dtCOA);
            if (Error != TzCommandError.Successful) return Error;
            if (dtCOA.Rows.Count == 0) return TzCommandError.Successful;

            DataTable dtTree;
            dbMgr.Table = TzTable.COATreeView;
            dbMgr.SelFlt = dbMgr.SelFlt.All;
            dbMgr.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.Equal, dtCOA.Rows[0][TzCOAFilter.PKey].IntValue);
            Error = dbMgr.dbSelect(out dtTree);
            if (Error != TzCommandError.Successful) return Error;
            dtTree = SortCOATree(dtTree);
            FillCOATreeBalances(dtTree, dt, columns, true);

            // die Knoten mit ihren Salden, ohne die Gruppen (wie AddItem dort)
            foreach (DataRow item in dtTree.Rows)
            {
                if ((TzTreeItemType)Convert.ToInt32(item["type"]) == TzTreeItemType.Group)
                    continue;

                DataRow row = dtCOATreeView.NewRow();
                dtCOATreeView.Rows.Add(row);
                row["code"] = item["code"];
                row["name"] = item["name"];
                row["name2"] = item["name2"];
                row["balance"] = item["balance"];
                row["balanceCF"] = item["balanceCF"];
                foreach (String yearMonth in yearMonthList)
                    row[yearMonth] = item[yearMonth];
            }

            foreach (DataRow row in dtCOATreeView.Rows)
            {
                row["difference"] = ((Decimal)row["balance"] - (Decimal)row["balanceCF"]);

                row["average2"] = ((Decimal)row["difference"] / 2);

                Decimal balance = 0;

                foreach (String yearMonth in yearMonthList)
                    balance += (Decimal)row[yearMonth];

                row["average"] = (balance + (Decimal)row["balanceCF"]) / (months + 1);
            }

            return TzCommandError.Successful;
        }

        /// <summary>Salden der Konten im Zeitraum, die Konten mit Haben-Saldo positiv</summary>
        private TzCommandError GetMonthlyBalances(int clientID, IList accounts, DateTime dateFrom, DateTime dateUntil, bool useDataView, ref DataTable dtBalances)
        {
            return useDataView
                ? TzReportCalculator.GetAccountsBalancesWithDataView(this, true, accounts, dateFrom, dateUntil, ref dtBalances)
                : TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, accounts, dateFrom, dateUntil, ref dtBalances);
        }
    }
}
