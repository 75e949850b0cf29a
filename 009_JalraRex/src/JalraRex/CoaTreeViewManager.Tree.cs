using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kontenplan-Baum mit Salden (CMD_COA_TREEVIEWS_GET_TREE = C_LOAD_AND_FILL_COA_TREE_VIEW), aus
    /// CoaTreeViewManager.cs hierher verschoben und an dieses Schema angepasst: Spaltennamen dieses Schemas; die
    /// Reihenfolge des Baums (dort CoaTreeBuilder.Sort) und die Salden der Knoten (dort OnAT.FillCOABalance) werden hier
    /// gebildet, weil beide noch nicht im Build sind; die Monatsspalten aus den Salden je Monatsende (dort
    /// SqlQueries.Balance.dbGetMonthlyAccountBalances). Gefragt wie 024 TzClientManager.LoadCOATreeCore.
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOATree::param::1::generateMonths,dateFrom,dateUntil,clientGUID,plainBalance,withoutMirrors
        /// </summary>
        internal TzCommandError bllGetCOATree()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COA", 1, "clientGUID", "System.Guid", "dateFrom", "System.DateTime", "dateUntil", "System.DateTime", "generateMonths", "System.Boolean", "plainBalance", "System.Boolean", "withoutMirrors", "System.Boolean");
            if (err != TzCommandError.NoError) return err;

            Guid clientGUID = (Guid)ds_in.Tables["COA"].Rows[0]["clientGUID"];
            DateTime dateFrom = (DateTime)ds_in.Tables["COA"].Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)ds_in.Tables["COA"].Rows[0]["dateUntil"];
            bool generateMonths = (bool)ds_in.Tables["COA"].Rows[0]["generateMonths"];
            bool plainBalance = (bool)ds_in.Tables["COA"].Rows[0]["plainBalance"];
            bool withoutMirrors = (bool)ds_in.Tables["COA"].Rows[0]["withoutMirrors"];

            if (clientGUID == Guid.Empty)
                clientGUID = this.ClientGUID;

            int clientID = -1;
            DradeRen sqlConn = sqlHelper.FindDB(clientGUID, out clientID);
            if (sqlConn == null || clientID <= 0)
                return TzCommandError.TZ_CLIENT_NOT_FOUND;

            err = sqlHelper.InitSQL(sqlConn, null, true, null, false, false, true, null, true, false, null, false, null, true);
            if (err != TzCommandError.NoError) return err;

            // Coa
            TzDBManager dbMan = new TzDBManager(this) { Table = TzTable.COA };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, clientID);
            dbMan.Order.Add(TzCOAFilter.isMaster, SortOrder.Descending);
            dbMan.Order.Add(TzCOAFilter.name, SortOrder.Ascending);
            DataTable dt_COA = null;
            err = dbMan.dbSelect(out dt_COA);
            if (err != TzCommandError.NoError) return err;
            dt_COA.TableName = "COA";

            int[] controlAccounts = (from DataRow r in dt_COA.Rows select (int)r["coaID"]).ToArray();

            // CoaTreeView
            DataTable dt_COATreeView = null;
            dbMan = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, controlAccounts.ToList());
            dbMan.Order.Add(TzCOATreeViewFilter.coaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.accAreaFID);
            dbMan.Order.Add(TzCOATreeViewFilter.coaTreeViewID);
            if (controlAccounts.Length > 0)
            {
                err = dbMan.dbSelect(out dt_COATreeView);
                if (err != TzCommandError.NoError) return err;
            }
            else
                dt_COATreeView = new TzDataTable(TzTable.COATreeView).Export();
            dt_COATreeView = SortCOATree(dt_COATreeView);

            // CoaView
            DataTable dt_CoaView = null;
            dbMan = new TzDBManager(this) { Table = TzTable.COAView };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCOAViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, controlAccounts.ToList());
            dbMan.Order.Add(TzCOAViewFilter.name, SortOrder.Ascending);
            if (controlAccounts.Length > 0)
            {
                err = dbMan.dbSelect(out dt_CoaView);
                if (err != TzCommandError.NoError) return err;
            }
            else
                dt_CoaView = new TzDataTable(TzTable.COAView).Export();
            dt_CoaView.TableName = "COAView";

            // AccountArea
            dbMan = new TzDBManager(this) { Table = TzTable.AccountArea };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.Equal, clientID);
            dbMan.Order.Add(TzAccountAreaFilter.name, SortOrder.Ascending);
            DataTable dt_AccArea = null;
            err = dbMan.dbSelect(out dt_AccArea);
            if (err != TzCommandError.NoError) return err;
            dt_AccArea.TableName = "AccountArea";

            // Bilanz oder Erfolgsrechnung je Knoten aus seinem Kontobereich (TzCOATreeViewFrnFilter.balanceOrNominal: der
            // Client setzt ihn beim Laden)
            if (!dt_COATreeView.Columns.Contains("balanceOrNominal"))
                dt_COATreeView.Columns.Add("balanceOrNominal", typeof(bool));
            foreach (DataRow row in dt_COATreeView.Rows)
            {
                DataRow[] area = row["accAreaFID"] == DBNull.Value ? new DataRow[0] : dt_AccArea.Select("accAreaID = " + row["accAreaFID"]);
                row["balanceOrNominal"] = area.Length > 0 && area[0]["balanceOrNominal"] != DBNull.Value && (bool)area[0]["balanceOrNominal"];
            }

            // Counters (Zähler des Baums dieses Mandanten)
            List<int> treeIDs = (from DataRow r in dt_COATreeView.Rows select (int)r["coaTreeViewID"]).ToList();
            DataTable dt_Counters = null;
            dbMan = new TzDBManager(this) { Table = TzTable.CounterDetail };
            dbMan.SelFlt = dbMan.SelFlt.All;
            dbMan.Criteria.Add(TzCounterDetailFilter.counterFID, TzSQLOperator.MultipleValuesIn, treeIDs);
            if (treeIDs.Count > 0)
            {
                err = dbMan.dbSelect(out dt_Counters);
                if (err != TzCommandError.NoError) return err;
            }
            else
                dt_Counters = new TzDataTable(TzTable.CounterDetail).Export();
            dt_Counters.TableName = "CounterDetail";

            // Saldovortrag: vom Beginn des Geschäftsjahrs, das den Tag vor dateFrom enthält, bis zu diesem Tag
            DateTime firstDateForMovement = DateTime.MinValue;
            DateTime balanceCFDate = dateFrom.AddDays(-1);

            dbMan = new TzDBManager(this) { Table = TzTable.FiscalYear };
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
            dbMan.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Equal, clientID);
            dbMan.Criteria.Add(TzFiscalYearFilter.dateFrom, TzSQLOperator.LessOrEqual, balanceCFDate);
            dbMan.Order.Add(TzFiscalYearFilter.dateFrom, SortOrder.Descending);
            DataTable dt_FiscalYear = null;
            err = dbMan.dbSelect(out dt_FiscalYear);
            if (err != TzCommandError.NoError) return err;

            if (dt_FiscalYear.Rows.Count > 0)
                firstDateForMovement = (DateTime)dt_FiscalYear.Rows[0]["dateFrom"];
            else
                firstDateForMovement = balanceCFDate;

            DataTable dt_Accounts = null;
            DataTable cols = null;
            DataTable dt_Balances = null;

            err = OnAT.GetAccountTable(this, ref dt_Accounts, clientID);
            if (err != TzCommandError.NoError) return err;

            err = TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, TableColumnToArray(dt_Accounts, TzAccountFilter.ID),
                dateFrom, dateUntil, ref cols);
            if (err != TzCommandError.NoError) return err;

            err = TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, TableColumnToArray(dt_Accounts, TzAccountFilter.ID),
                firstDateForMovement, balanceCFDate, ref dt_Balances);
            if (err != TzCommandError.NoError) return err;

            // Budgets (Standardbudget des Mandanten) im Zeitraum
            DataTable budgets = null;
            dbMan = new TzDBManager(this) { Table = TzTable.BudgetPeriod };
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzBudgetPeriodFilter.periodDate | TzBudgetPeriodFilter.amount | TzBudgetPeriodFilter.accountFID;
            dbMan.Criteria.Add(TzBudgetPeriodFrnFilter.clientFID, TzSQLOperator.Equal, clientID);
            dbMan.Criteria.Add(TzBudgetPeriodFrnFilter.isDefaultBudget, TzSQLOperator.Equal, true);
            dbMan.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.GreaterOrEqual, dateFrom);
            dbMan.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.LessOrEqual, dateUntil);
            err = dbMan.dbSelect(out budgets);
            if (err != TzCommandError.NoError) return err;

            // Spalten der Salden je Konto: Zeitraum, Saldovortrag, Budget; mit generateMonths je Monatsende
            var balanceColumns = new Dictionary<string, Dictionary<int, decimal>>();
            balanceColumns["balance"] = AccountColumn(cols, "balance");
            balanceColumns["prevBalance"] = AccountColumn(dt_Balances, "balance");
            balanceColumns["budget"] = BudgetColumn(budgets, DateTime.MaxValue);

            if (generateMonths)
            {
                List<DateTime[]> dates = DateHelper.GetDateColumns(dateFrom, dateUntil);
                for (int i = 1; i <= dates.Count; i++)
                {
                    DataTable monthBalances = null;
                    err = TzReportCalculator.GetAccountsBalancesNoDataView(this, clientID, true, TableColumnToArray(dt_Accounts, TzAccountFilter.ID),
                        dateFrom, dates[i - 1][1], ref monthBalances);
                    if (err != TzCommandError.NoError) return err;
                    balanceColumns[GetBalanceColumnName(i)] = AccountColumn(monthBalances, "balance");
                    // Budgets nach Datum (bis zum Ende der Spalte)
                    balanceColumns[GetBudgetColumnName(i)] = BudgetColumn(budgets, dates[i - 1][1]);
                }
            }

            FillCOATreeBalances(dt_COATreeView, dt_Accounts, balanceColumns, withoutMirrors);

            // ohne Gruppe (groupID NULL): die Clients (020, 024, 025) erkennen die oberste Ebene an groupID 0
            foreach (DataRow row in dt_COATreeView.Rows)
                if (row["groupID"] == DBNull.Value)
                    row["groupID"] = 0;

            AddOutTable(dt_COATreeView, null, true);
            AddOutTable(dt_COA, null, true);
            AddOutTable(dt_AccArea, null, true);
            AddOutTable(dt_Counters, null, true);
            AddOutTable(dt_CoaView, null, true);

            return err;
        }

        /// <summary>Werte einer Spalte der Saldentabelle je Konto (accountID)</summary>
        internal static Dictionary<int, decimal> AccountColumn(DataTable dt, string column)
        {
            var values = new Dictionary<int, decimal>();
            foreach (DataRow row in dt.Rows)
                values[(int)row["accountID"]] = row[column] == DBNull.Value ? 0m : (decimal)row[column];
            return values;
        }

        /// <summary>Summe der Budgetperioden je Konto bis zum Datum</summary>
        static Dictionary<int, decimal> BudgetColumn(DataTable budgets, DateTime until)
        {
            var values = new Dictionary<int, decimal>();
            foreach (DataRow row in budgets.Rows)
            {
                if (row["accountFID"] == DBNull.Value || (DateTime)row["periodDate"] > until)
                    continue;
                int account = (int)row["accountFID"];
                decimal amount;
                values.TryGetValue(account, out amount);
                values[account] = amount + (row["amount"] == DBNull.Value ? 0m : (decimal)row["amount"]);
            }
            return values;
        }

        /// <summary>
        /// Reihenfolge des Baums, wie der Client ihn aufbaut (Gruppe vor ihren Knoten): je Kontenplan und Kontobereich
        /// die Knoten einer Gruppe (groupID) in der Kette ihrer Vorgänger (parentID), die Knoten einer Gruppe gleich
        /// nach ihr; Knoten ausserhalb einer Kette danach in ihrer ID-Folge.
        /// </summary>
        internal static DataTable SortCOATree(DataTable dt)
        {
            DataTable sorted = dt.Clone();
            sorted.TableName = "COATreeView";
            Func<DataRow, string, int> id = (r, c) => r[c] == DBNull.Value ? 0 : Convert.ToInt32(r[c]);
            var done = new HashSet<int>();

            foreach (var area in dt.Rows.Cast<DataRow>().GroupBy(r => new { coa = id(r, "coaFID"), area = id(r, "accAreaFID") }))
            {
                var rows = area.ToList();
                var ids = new HashSet<int>(rows.Select(r => id(r, "coaTreeViewID")));
                Action<int> addGroup = null;
                addGroup = group =>
                {
                    var members = rows.Where(r => id(r, "groupID") == group || (group == 0 && !ids.Contains(id(r, "groupID")))).ToList();
                    var memberIDs = new HashSet<int>(members.Select(r => id(r, "coaTreeViewID")));
                    var next = new Dictionary<int, DataRow>();
                    foreach (DataRow r in members.Where(r => memberIDs.Contains(id(r, "parentID"))))
                        if (!next.ContainsKey(id(r, "parentID")))
                            next.Add(id(r, "parentID"), r);
                    var chain = new List<DataRow>();
                    foreach (DataRow first in members.Where(r => !memberIDs.Contains(id(r, "parentID"))))
                        for (DataRow r = first; r != null && !chain.Contains(r); r = next.ContainsKey(id(r, "coaTreeViewID")) ? next[id(r, "coaTreeViewID")] : null)
                            chain.Add(r);
                    chain.AddRange(members.Where(r => !chain.Contains(r)));
                    foreach (DataRow r in chain)
                    {
                        if (!done.Add(id(r, "coaTreeViewID")))
                            continue;
                        sorted.ImportRow(r);
                        addGroup(id(r, "coaTreeViewID"));
                    }
                };
                addGroup(0);
                foreach (DataRow r in rows.Where(r => !done.Contains(id(r, "coaTreeViewID"))))
                {
                    done.Add(id(r, "coaTreeViewID"));
                    sorted.ImportRow(r);
                }
            }
            return sorted;
        }

        /// <summary>
        /// Salden der Knoten: ein Kontoknoten (Konto, Kopie, Spiegel) trägt die Werte seines Kontos (accountFID, sonst
        /// das Konto dieses Knotens), eine Gruppe die Summe ihrer Knoten (ohne Spiegelkonten bei withoutMirrors);
        /// Kommentare, Zähler und Ergebnisse bleiben 0. Kontoknoten bekommen accountFID ihres Kontos.
        /// </summary>
        internal static void FillCOATreeBalances(DataTable tree, DataTable accounts, Dictionary<string, Dictionary<int, decimal>> columns, bool withoutMirrors)
        {
            foreach (string column in columns.Keys)
            {
                if (!tree.Columns.Contains(column))
                    tree.Columns.Add(column, typeof(decimal));
            }

            var accountOfNode = new Dictionary<int, int>();
            foreach (DataRow acc in accounts.Rows)
            {
                if (acc["coaTreeViewFID"] != DBNull.Value)
                    accountOfNode[(int)acc["coaTreeViewFID"]] = (int)acc["accountID"];
            }

            var rows = new Dictionary<int, DataRow>();
            foreach (DataRow row in tree.Rows)
                rows[(int)row["coaTreeViewID"]] = row;

            // von unten nach oben: die Knoten einer Gruppe stehen nach ihr
            for (int i = tree.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = tree.Rows[i];
                TzTreeItemType type = (TzTreeItemType)Convert.ToInt32(row["type"]);
                int nodeID = (int)row["coaTreeViewID"];
                if (type == TzTreeItemType.Account || type == TzTreeItemType.AccountCopy || type == TzTreeItemType.AccountMirror)
                {
                    int accountID;
                    if (row["accountFID"] != DBNull.Value)
                        accountID = (int)row["accountFID"];
                    else if (!accountOfNode.TryGetValue(nodeID, out accountID))
                        accountID = -1;
                    if (accountID > 0)
                        row["accountFID"] = accountID;
                    foreach (var column in columns)
                    {
                        decimal value;
                        column.Value.TryGetValue(accountID, out value);
                        row[column.Key] = value;
                    }
                }
                else if (type == TzTreeItemType.AccountGroup)
                {
                    foreach (string column in columns.Keys)
                        row[column] = tree.Rows.Cast<DataRow>()
                            .Where(r => r["groupID"] != DBNull.Value && (int)r["groupID"] == nodeID && r[column] != DBNull.Value
                                && !(withoutMirrors && Convert.ToInt32(r["type"]) == (int)TzTreeItemType.AccountMirror))
                            .Sum(r => (decimal)r[column]);
                }
                else
                {
                    foreach (string column in columns.Keys)
                        row[column] = 0m;
                }
            }
        }

        static string GetBalanceColumnName(int i)
        {
            return "balance" + i;
        }

        static string GetBudgetColumnName(int i)
        {
            return "budget" + i;
        }
    }
}
