using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Ein Eintrag des Kontenplan-Baums mit seinen Angaben (CMD_COA_TREEITEM_GET, 015 TzFormCOAElement.GetTreeItem für
    /// die Eigenschaften und die Vorschau von TzCOATreeView). Aus den Aufrufern geschrieben: bllGetCOATreeItem in
    /// Databases/JALRAREX/LIB/TzNetClient_.cs ist für ein anderes Schema (Kontoarten, Kammern, Explosionen). Der Client
    /// schickt die Tabelle COATreeView mit coaTreeViewID und withElements. Die Antwort: COATreeView (der Knoten),
    /// Settings (TzCOATreeViewSettingsConfig), Compare (die Knoten des Kontenplans, mit denen er vergleichen kann),
    /// Balance (Salden des Geschäftsjahrs: ein Kontoknoten die seines Kontos, eine Gruppe die Summe ihrer Konten), bei
    /// Kontoknoten dazu Account, Currency, Costcenter, VATCode und AccountType, bei Kopie und Spiegel MasterAccount (die
    /// Konten des Kontenplans); bei Gruppe, Zähler, Erfolg und Spiegel die Zuordnung (Assignment) mit Partner, Interest,
    /// Depreciation und LiquidityGroupType; mit withElements COATreeView2 (die Knoten der Gruppe).
    /// </summary>
    partial class TzNetClient
    {
        /// <summary>
        /// call: netMessageSystem CoaTreeViewManager GetCOATreeItem
        /// </summary>
        internal TzCommandError bllGetCOATreeItem()
        {
            TzCommandError err = CheckOnInputValues(ds_in, "COATreeView", 1, "coaTreeViewID", "System.Int32", "withElements", "System.Boolean");
            if (err != TzCommandError.NoError) return err;
            int nodeID = (int)ds_in.Tables["COATreeView"].Rows[0]["coaTreeViewID"];
            bool withElements = (bool)ds_in.Tables["COATreeView"].Rows[0]["withElements"];

            // der Knoten; er muss zu einem Kontenplan dieses Mandanten gehören
            DataTable node;
            err = ReadClientCOATreeItem(nodeID, TzCommandError.RecordNotFound, TzCommandError.RecordNotFound, out node);
            if (err != TzCommandError.NoError) return err;
            DataRow nodeRow = node.Rows[0];
            int coaFID = (int)nodeRow["coaFID"];

            // alle Knoten des Kontenplans: Vergleichsknoten, Gruppe, Konten
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.EqualTo, coaFID);
            dbm.Order.Add(TzCOATreeViewFilter.code);
            DataTable nodes = null;
            err = dbm.dbSelect(out nodes);
            if (err != TzCommandError.NoError) return err;

            TzTreeItemType type = (TzTreeItemType)Convert.ToInt32(nodeRow["type"]);
            bool isAccount = type == TzTreeItemType.Account || type == TzTreeItemType.AccountCopy || type == TzTreeItemType.AccountMirror;

            // die Konten, deren Salden der Knoten zeigt
            List<int> accountIDs = new List<int>();
            if (isAccount && nodeRow["accountFID"] != DBNull.Value)
                accountIDs.Add((int)nodeRow["accountFID"]);
            else if (type == TzTreeItemType.AccountGroup)
                accountIDs = GroupAccounts(nodes, nodeID);

            DataTable balance = null;
            err = GetCOATreeItemBalance(accountIDs, out balance);
            if (err != TzCommandError.NoError) return err;

            TzCOATreeViewSettingsConfig settings = new TzCOATreeViewSettingsConfig();
            settings.isModifiable = isAccount ? !IsCOATreeItemAccountPosted(accountIDs) : true;

            DataTable compare = nodes.DefaultView.ToTable("Compare", false, "coaTreeViewID", "code", "name");

            if (type == TzTreeItemType.Account)
            {
                err = AddCOATreeItemAccountTables(accountIDs.DefaultIfEmpty(-1).First());
                if (err != TzCommandError.NoError) return err;
            }
            else if (type == TzTreeItemType.AccountCopy || type == TzTreeItemType.AccountMirror)
            {
                DataView accounts = new DataView(nodes, "type = " + (int)TzTreeItemType.Account + " AND accountFID IS NOT NULL", "code", DataViewRowState.CurrentRows);
                AddOutTable(accounts.ToTable("MasterAccount", false, "accountFID", "code", "name"), null, true);
            }

            // Gruppe, Zähler, Erfolg und Spiegelkonto: Zuordnung mit ihren Auswahllisten (TzCOATreeViewAssignmentControl)
            if (type == TzTreeItemType.AccountGroup || type == TzTreeItemType.Counter || type == TzTreeItemType.Result
                || type == TzTreeItemType.AccountMirror)
            {
                err = AddCOATreeItemAssignmentTables(nodeID);
                if (err != TzCommandError.NoError) return err;
            }

            if (withElements)
            {
                DataView elements = new DataView(nodes, "groupID = " + nodeID, "code", DataViewRowState.CurrentRows);
                AddOutTable(elements.ToTable("COATreeView2"), null, true);
            }

            node.TableName = "COATreeView";
            AddOutTable(node, null, true);
            AddOutTable(TzConfigManager.Serialize(settings, "Settings"), null, true);
            AddOutTable(compare, null, true);
            AddOutTable(balance, null, true);
            return err;
        }

        /// <summary>Die Konten unter einer Gruppe (auch in ihren Untergruppen), ohne Spiegelkonten.</summary>
        static List<int> GroupAccounts(DataTable nodes, int groupID)
        {
            List<int> accounts = new List<int>();
            foreach (DataRow row in nodes.Rows)
            {
                if (row["groupID"] == DBNull.Value || (int)row["groupID"] != groupID)
                    continue;
                TzTreeItemType type = (TzTreeItemType)Convert.ToInt32(row["type"]);
                if (type == TzTreeItemType.AccountGroup)
                    accounts.AddRange(GroupAccounts(nodes, (int)row["coaTreeViewID"]));
                else if ((type == TzTreeItemType.Account || type == TzTreeItemType.AccountCopy) && row["accountFID"] != DBNull.Value)
                    accounts.Add((int)row["accountFID"]);
            }
            return accounts;
        }

        /// <summary>
        /// Salden der Konten im Geschäftsjahr (Tabelle Balance, eine Zeile nach TzCOABalanceFilter): Saldo, Vortrag, Soll
        /// und Haben des Jahres mit ihrer Anzahl, Eröffnungssaldo, Saldo des Vorjahrs und Standardbudget des Jahres.
        /// </summary>
        TzCommandError GetCOATreeItemBalance(List<int> accountIDs, out DataTable balance)
        {
            TzDataRow total = new TzDataRow(TzTable.COABalance);
            foreach (TzCOABalanceFilter column in new[] { TzCOABalanceFilter.balance, TzCOABalanceFilter.balancePY, TzCOABalanceFilter.balanceFC,
                TzCOABalanceFilter.balanceCF, TzCOABalanceFilter.balanceCFFC, TzCOABalanceFilter.budget, TzCOABalanceFilter.amountDebit,
                TzCOABalanceFilter.amountCredit, TzCOABalanceFilter.startingBalance })
                total[column].Value = 0m;
            foreach (TzCOABalanceFilter column in new[] { TzCOABalanceFilter.numDebit, TzCOABalanceFilter.numCredit, TzCOABalanceFilter.numBalance })
                total[column].Value = 0;
            balance = total.ExportToDataTable();
            balance.TableName = "Balance";
            if (accountIDs.Count == 0)
                return TzCommandError.NoError;

            DateTime dateFrom, dateUntil;
            TzCommandError err = GetFiscalYearDates(FiscalYearID, out dateFrom, out dateUntil);
            if (err != TzCommandError.NoError) return err;

            DataTable year = null;
            err = TzReportCalculator.GetAccountsBalancesNoDataView(this, ClientID, true, accountIDs, dateFrom, dateUntil, ref year);
            if (err != TzCommandError.NoError) return err;
            DataRow row = balance.Rows[0];
            foreach (DataRow acc in year.Rows)
            {
                row["balance"] = (decimal)row["balance"] + (decimal)acc["balance"];
                row["balanceFC"] = (decimal)row["balanceFC"] + (decimal)acc["balanceFC"];
                row["balanceCF"] = (decimal)row["balanceCF"] + (decimal)acc["balanceCF"];
                row["balanceCFFC"] = (decimal)row["balanceCFFC"] + (decimal)acc["balanceCFFC"];
                row["amountDebit"] = (decimal)row["amountDebit"] + (decimal)acc["currDebitAmount"];
                row["amountCredit"] = (decimal)row["amountCredit"] + (decimal)acc["currCreditAmount"];
                row["numDebit"] = (int)row["numDebit"] + (int)acc["debitPostingsCount"];
                row["numCredit"] = (int)row["numCredit"] + (int)acc["creditPostingsCount"];
            }
            row["numBalance"] = (int)row["numDebit"] + (int)row["numCredit"];

            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Account };
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.startingBalance;
            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.MultipleValuesIn, accountIDs);
            DataTable accounts = null;
            err = dbm.dbSelect(out accounts);
            if (err != TzCommandError.NoError) return err;
            foreach (DataRow acc in accounts.Rows)
                if (acc["startingBalance"] != DBNull.Value)
                    row["startingBalance"] = (decimal)row["startingBalance"] + (decimal)acc["startingBalance"];

            if (IsPrevFYExists)
            {
                DateTime prevFrom, prevUntil;
                err = GetFiscalYearDates(PreviousFiscalYearID, out prevFrom, out prevUntil);
                if (err != TzCommandError.NoError) return err;
                DataTable previous = null;
                err = TzReportCalculator.GetAccountsBalancesNoDataView(this, ClientID, true, accountIDs, prevFrom, prevUntil, ref previous);
                if (err != TzCommandError.NoError) return err;
                row["balancePY"] = previous.Rows.Cast<DataRow>().Sum(r => (decimal)r["balance"]);
            }

            // Standardbudget des Mandanten im Geschäftsjahr
            dbm = new TzDBManager(this) { Table = TzTable.BudgetPeriod };
            dbm.SelFlt = dbm.SelFlt.Empty | TzBudgetPeriodFilter.amount;
            dbm.Criteria.Add(TzBudgetPeriodFrnFilter.clientFID, TzSQLOperator.Equal, ClientID);
            dbm.Criteria.Add(TzBudgetPeriodFrnFilter.isDefaultBudget, TzSQLOperator.Equal, true);
            dbm.Criteria.Add(TzBudgetPeriodFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountIDs);
            dbm.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.GreaterOrEqual, dateFrom);
            dbm.Criteria.Add(TzBudgetPeriodFilter.periodDate, TzSQLOperator.LessOrEqual, dateUntil);
            DataTable budgets = null;
            err = dbm.dbSelect(out budgets);
            if (err != TzCommandError.NoError) return err;
            row["budget"] = budgets.Rows.Cast<DataRow>().Sum(r => r["amount"] == DBNull.Value ? 0m : (decimal)r["amount"]);
            return err;
        }

        /// <summary>Beginn und Ende eines Geschäftsjahrs.</summary>
        TzCommandError GetFiscalYearDates(int fiscalYearID, out DateTime dateFrom, out DateTime dateUntil)
        {
            dateFrom = dateUntil = DateTime.MinValue;
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.FiscalYear };
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.dateFrom | TzFiscalYearFilter.dateUntil;
            dbm.Criteria.Add(TzFiscalYearFilter.fiscalYearID, TzSQLOperator.EqualTo, fiscalYearID);
            DataTable year = null;
            TzCommandError err = dbm.dbSelect(out year);
            if (err != TzCommandError.NoError) return err;
            if (year.Rows.Count != 1)
                return TzCommandError.RecordNotFound;
            dateFrom = (DateTime)year.Rows[0]["dateFrom"];
            dateUntil = (DateTime)year.Rows[0]["dateUntil"];
            return err;
        }

        /// <summary>Ob auf eines der Konten gebucht ist (dann sind Kontoart und Währung nicht mehr zu ändern).</summary>
        bool IsCOATreeItemAccountPosted(List<int> accountIDs)
        {
            if (accountIDs.Count == 0)
                return false;
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Posting };
            dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.postingID;
            dbm.Criteria.Add(TzPostingFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountIDs);
            DataTable postings = null;
            return dbm.dbSelect(out postings) == TzCommandError.NoError && postings.Rows.Count > 0;
        }

        /// <summary>
        /// Die Tabellen eines Kontoknotens: sein Konto (Account) und die Auswahllisten des Kontos: Währungen, Kostenstellen
        /// und MWST-Codes des Mandanten, die Kontoarten.
        /// </summary>
        TzCommandError AddCOATreeItemAccountTables(int accountID)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Account };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EqualTo, accountID);
            DataTable account = null;
            TzCommandError err = dbm.dbSelect(out account);
            if (err != TzCommandError.NoError) return err;
            if (account.Rows.Count != 1)
                return TzCommandError.RecordNotFound;
            account.TableName = "Account";

            // Auswahllisten: die des Mandanten (Währungen, Kostenstellen, MWST-Codes), die Kontoarten für alle (mit ihrem
            // übersetzten Namen locName, den die Vorschau zeigt)
            var lists = new[] { Tuple.Create(TzTable.Currency, (object)TzCurrencyFilter.clientFID, "Currency"),
                Tuple.Create(TzTable.CostCenter, (object)TzCostCenterFilter.clientFID, "Costcenter"),
                Tuple.Create(TzTable.VAT, (object)TzVATFilter.clientFID, "VATCode"),
                Tuple.Create(TzTable.AccountType, (object)null, "AccountType") };
            AddOutTable(account, null, true);
            // locName der Kontoarten ist die Text-ID (TzCriteriaFilter.accountTypeName): die Vorschau zeigt den Text
            return AddCOATreeItemLists(lists, TzAccountTypeFrnFilter.locName,
                row => TzLocalization.GetEnumText((TzAccountTypeEnum)(int)row["accTypeID"], true));
        }

        /// <summary>
        /// Schickt die Auswahllisten (Tabelle, Spalte des Mandanten, Name der Ausgabe); eine Liste ohne Mandantenspalte gilt
        /// für alle und bekommt in locName (frnLocName) den Text ihrer Text-ID (locText).
        /// </summary>
        TzCommandError AddCOATreeItemLists(Tuple<TzTable, object, string>[] lists, Enum frnLocName, Func<DataRow, string> locText)
        {
            TzCommandError err = TzCommandError.NoError;
            foreach (var list in lists)
            {
                var dbm = new TzDBManager(this) { Table = list.Item1 };
                dbm.SelFlt = dbm.SelFlt.All;
                if (list.Item2 != null)
                    dbm.Criteria.Add((Enum)list.Item2, TzSQLOperator.EqualTo, ClientID);
                else
                    dbm.FrnFlt = dbm.FrnFlt.Empty | frnLocName;
                DataTable table = null;
                err = dbm.dbSelect(out table);
                if (err != TzCommandError.NoError) return err;
                table.TableName = list.Item3;
                if (list.Item2 == null)
                    foreach (DataRow row in table.Rows)
                        row["locName"] = locText(row);
                AddOutTable(table, null, true);
            }
            return err;
        }

        /// <summary>Die Spalten der Zuordnung, die der Editor liest und schickt (-1: keine).</summary>
        static readonly string[] COATreeItemAssignmentFields = { "capitalPartnerFID", "privatePartnerFID", "liquidityGroupFID",
            "depreciationFID", "interestFID" };

        /// <summary>
        /// Die Tabellen der Zuordnung eines Knotens (TzCOATreeViewAssignmentControl.FillData): Assignment (seine Zeile, wenn er
        /// eine hat; leere Verweise als -1), die Auswahllisten des Mandanten Partner, Interest und Depreciation und die
        /// Liquiditätsgruppen (LiquidityGroupType mit ihrem übersetzten Namen locName).
        /// </summary>
        TzCommandError AddCOATreeItemAssignmentTables(int nodeID)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.Assignment };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzAssignmentFilter.coaTreeViewFID, TzSQLOperator.EqualTo, nodeID);
            DataTable assignment = null;
            TzCommandError err = dbm.dbSelect(out assignment);
            if (err != TzCommandError.NoError) return err;
            foreach (DataRow row in assignment.Rows)
                foreach (string column in COATreeItemAssignmentFields)
                    if (row[column] == DBNull.Value)
                        row[column] = -1;
            assignment.TableName = "Assignment";
            AddOutTable(assignment, null, true);

            var lists = new[] { Tuple.Create(TzTable.Partner, (object)TzPartnerFilter.clientFID, "Partner"),
                Tuple.Create(TzTable.Interest, (object)TzInterestFilter.clientFID, "Interest"),
                Tuple.Create(TzTable.Depreciation, (object)TzDepreciationFilter.clientFID, "Depreciation"),
                Tuple.Create(TzTable.LiquidityGroupType, (object)null, "LiquidityGroupType") };
            // locName ist die Text-ID (TzCriteriaFilter.liquidityGroupTypeName): die Auswahl zeigt den Text
            return AddCOATreeItemLists(lists, TzLiquidityGroupTypeFrnFilter.locName,
                row => TzLocalization.GetEnumText((TzLiquidityGroup)(int)row["liquidityGroupTypeID"], true));
        }

        /// <summary>
        /// Liest den Knoten nodeID des Kontenplan-Baums (eine Zeile, alle Felder), wenn er zu einem Kontenplan dieses Mandanten
        /// gehört; sonst notFound (kein Knoten) bzw. notClients (Kontenplan eines anderen Mandanten).
        /// </summary>
        private TzCommandError ReadClientCOATreeItem(int nodeID, TzCommandError notFound, TzCommandError notClients, out DataTable node)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COATreeView };
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzCOATreeViewFilter.coaTreeViewID, TzSQLOperator.EqualTo, nodeID);
            TzCommandError err = dbm.dbSelect(out node);
            if (err != TzCommandError.NoError) return err;
            if (node.Rows.Count != 1)
                return notFound;

            return CheckClientCOA((int)node.Rows[0]["coaFID"], notClients);
        }

        /// <summary>Der Kontenplan coaFID gehört dem Mandanten der Sitzung; sonst notClients.</summary>
        private TzCommandError CheckClientCOA(int coaFID, TzCommandError notClients)
        {
            TzDBManager dbm = new TzDBManager(this) { Table = TzTable.COA };
            dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID;
            dbm.Criteria.Add(TzCOAFilter.coaID, TzSQLOperator.EqualTo, coaFID);
            dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.EqualTo, ClientID);
            DataTable coa = null;
            TzCommandError err = dbm.dbSelect(out coa);
            if (err != TzCommandError.NoError) return err;
            return coa.Rows.Count != 1 ? notClients : TzCommandError.NoError;
        }
    }
}
