using System;
using System.Data;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Buchhaltung am Server: neuer Mandant mit Geschäftsjahr über den Import (TzDataManager), über TCP an
    /// den TzServer der Testsammlung, wie 024 TzClientManager die Befehle schickt.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TzBooksTests
    {
        readonly TzServerFixture fixture;

        public TzBooksTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        internal static DataSet NewClientQuery(string name, string code, DateTime? fyFrom)
        {
            var ds = new DataSet("DS");
            var client = new TzDataRow(TzTable.Client);
            client[TzClientFilter.name].Value = name;
            client[TzClientFilter.code].Value = code;
            ds.Tables.Add(client.ExportToDataTable());
            if (fyFrom != null)
            {
                var fy = new TzDataRow(TzTable.FiscalYear);
                DateTime from = fyFrom.Value, until = from.AddYears(1).AddDays(-1);
                fy[TzFiscalYearFilter.name].Value = from.Year.ToString();
                fy[TzFiscalYearFilter.dateFrom].Value = from;
                fy[TzFiscalYearFilter.dateUntil].Value = until;
                fy[TzFiscalYearFilter.docdateFrom].Value = from;
                fy[TzFiscalYearFilter.docdateUntil].Value = until;
                ds.Tables.Add(fy.ExportToDataTable());
            }
            return ds;
        }

        /// <summary>Neuer Mandant über die Verbindung (CMD_CLIENT_NEW); zurück seine GUID und ID</summary>
        internal static Guid NewClient(Connection c, DataSet newClientQuery, out int clientID)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, newClientQuery))
            {
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                return (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
            }
        }

        /// <summary>Fehlercode und Meldungstabellen einer Antwort (für Fehlermeldungen der Tests)</summary>
        internal static string Describe(TzQuery answer)
        {
            var sb = new System.Text.StringBuilder(((int)answer.Result).ToString());
            foreach (DataTable t in answer.DS.Tables)
                foreach (DataRow r in t.Rows)
                    sb.Append(" | ").Append(t.TableName).Append(": ").Append(string.Join("; ", r.ItemArray));
            return sb.ToString();
        }

        internal static DataSet CurrentClient(Guid clientGuid)
        {
            var ds = new DataSet("DS");
            DataTable current = ds.Tables.Add("Current");
            current.Columns.Add("currClientGUID", typeof(Guid));
            current.Rows.Add(clientGuid);
            return ds;
        }

        /// <summary>Eine Zeile der Tabelle als Anfrage (Tabelle mit allen Spalten der Zeile, Fremdfelder eingeschlossen)</summary>
        static DataSet Query(TzDataRow row)
        {
            var ds = new DataSet("DS");
            ds.Tables.Add(row.ExportToDataTable(TzFilter.EmptyFilter | row.TableInfo.FilterPrimary | row.TableInfo.FilterSecondary));
            return ds;
        }

        /// <summary>
        /// Gruppe "Erfasser" (Rechte der Administratoren, Mandantenverwaltung und Buchungen nur lesen) mit dem Benutzer
        /// "erfasser", der neuen Mandanten zugeteilt wird; die Demolizenz erlaubt einen Benutzer neben TopUser, daher
        /// teilen sich die Rechte-Tests Gruppe und Benutzer (der zweite findet sie schon vor)
        /// </summary>
        void GroupAndUserWithoutRights()
        {
            var sar = new SaR().SetAdminRights();
            sar[TzAccessArea.CLIENT_MANAGEMENT].access = TzAccessMethod.SELECT;
            sar[TzAccessArea.TRANSACTION].access = TzAccessMethod.SELECT;
            GroupAndUser(fixture, sar);
        }

        /// <summary>Gruppe "Erfasser" mit den Rechten sar und ihr Benutzer "erfasser" (Kennwort "geheim"); siehe oben</summary>
        internal static void GroupAndUser(TzServerFixture fixture, SaR sar)
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // neue Gruppe mit den Rechten der Administratoren (wie 024 SaveUserGroup mit Vorlage)
                var group = new TzDataRow(TzTable.UserGroup);
                group[TzUserGroupFilter.name].Value = "Erfasser";
                group[TzUserGroupFrnFilter.templateGroupName].Value = "Administrator";
                using (TzQuery answer = c.Ask(TzCommand.CMD_USER_GROUP_SAVE, Query(group)))
                    Assert.True(answer.Result == TzCommandError.OK || answer.Result == TzCommandError.c_dms_group_exists, Describe(answer));

                // ihre Rechte (CMD_GLOBAL_SAR_SET)
                var rights = new TzDataRow(TzTable.UserGroup);
                rights[TzUserGroupFilter.name].Value = "Erfasser";
                rights[TzUserGroupFilter.sar].Value = sar.SarToString();
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_SAR_SET, Query(rights)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                // ein Benutzer in dieser Gruppe (wie 024 SaveUserAccount: Zeile mit Kennwort und Gruppenname)
                var user = new TzDataRow(TzTable.UserAccount);
                user[TzUserAccountFilter.name].Value = "Erika Erfasser";
                user[TzUserAccountFilter.login].Value = "erfasser";
                user[TzUserAccountFilter.isObbenixUser].Value = true;
                user[TzUserAccountFrnFilter.passwordUser].Value = "geheim";
                user[TzUserAccountFrnFilter.userGroupName].Value = "Erfasser";
                user[TzUserAccountFilter.isAutoAssign].Value = true;
                using (TzQuery answer = c.Ask(TzCommand.CMD_USER_ACCOUNT_SAVE, Query(user)))
                    Assert.True(answer.Result == TzCommandError.OK || answer.Result == TzCommandError.c_dms_user_exists, Describe(answer));
            }
        }

        [Fact]
        public void NewUserGetsTheFiscalYearsOfTheClientsHeIsAssigned()
        {
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // TopUser arbeitet im neuen Mandanten
                Guid clientGuid = NewClient(c, NewClientQuery("Jahre AG", "JA", new DateTime(2027, 1, 1)), out clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                // ein neuer Benutzer, allen Mandanten des TopUser zugeteilt (inaktiv: er zählt nicht zur Demolizenz)
                var user = new TzDataRow(TzTable.UserAccount);
                user[TzUserAccountFilter.name].Value = "Jana Jahre";
                user[TzUserAccountFilter.login].Value = "jahre";
                user[TzUserAccountFilter.isObbenixUser].Value = true;
                user[TzUserAccountFilter.isInactive].Value = true;
                user[TzUserAccountFrnFilter.passwordUser].Value = "geheim";
                user[TzUserAccountFrnFilter.userGroupName].Value = "Administrator";
                user[TzUserAccountFilter.isAutoAssign].Value = true;
                using (TzQuery answer = c.Ask(TzCommand.CMD_USER_ACCOUNT_SAVE, Query(user)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
            }

            // er hat seine Zeile (UserFiscalYear) im Geschäftsjahr des neuen Mandanten und in dem der Muster AG
            using (var db = fixture.OpenDatabase())
            {
                Func<string, int> rows = clientCondition => Convert.ToInt32(new System.Data.SqlClient.SqlCommand(
                    "SELECT COUNT(*) FROM [UserFiscalYear] ufy JOIN [UserAccount] u ON u.userID = ufy.userFID " +
                    "JOIN [FiscalYear] fy ON fy.fiscalYearID = ufy.fiscalYearFID JOIN [Client] cl ON cl.clientID = fy.clientFID " +
                    "WHERE u.login = 'jahre' AND " + clientCondition, db).ExecuteScalar());
                Assert.Equal(1, rows("cl.clientID = " + clientID));
                Assert.Equal(1, rows("cl.name = '" + TzServerFixture.ClientName + "'"));
            }
        }

        [Fact]
        public void UserOfAGroupWithoutTheClientRightIsRefusedANewClient()
        {
            GroupAndUserWithoutRights();

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("erfasser", "geheim"))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                // CMD_CLIENT_NEW verlangt INSERT in der Mandantenverwaltung: der Server weist den Befehl vor dem Handler ab
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, NewClientQuery("Verboten AG", "VB", null)))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
            }
        }

        [Fact]
        public void ProjectIsSavedInTheOpenClientAndItsCodeIsUnique()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                Guid clientGuid;
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                    clientGuid = (Guid)answer.DS.Tables["Client"].Rows.Cast<DataRow>().Single(r => ((string)r["name"]).Trim() == TzServerFixture.ClientName)["GUID"];
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // Projekt wie 024 SaveCostCenter (IsProject: CMD_PROJECT_SET mit der Zeile CostCenter)
                var project = new TzDataRow(TzTable.CostCenter);
                project[TzCostCenterFilter.code].Value = "P100";
                project[TzCostCenterFilter.name].Value = "Umbau Lager";
                project[TzCostCenterFilter.startDate].Value = new DateTime(2026, 1, 1);
                project[TzCostCenterFilter.endDate].Value = new DateTime(2026, 12, 31);
                using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_SET, Query(project)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow saved = Assert.Single(answer.DS.Tables["CostCenter"].Rows.Cast<DataRow>());
                    Assert.True((int)saved["costcenterID"] > 0);
                    Assert.True((bool)saved["isProject"]);
                    Assert.Equal("P100", ((string)saved["code"]).Trim());
                }

                // ein zweites Projekt mit demselben Code im selben Mandanten wird abgewiesen
                project[TzCostCenterFilter.name].Value = "Anderes Projekt";
                using (TzQuery answer = c.Ask(TzCommand.CMD_PROJECT_SET, Query(project)))
                    Assert.Equal(TzCommandError.ProjectCodeAlreadyExists, answer.Result);
            }
        }

        [Fact]
        public void NewClientWhoseFiscalYearEndsBeforeItBeginsIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                // Geschäftsjahr vom 1.1.2028 bis 31.12.2027: der Import (TzFiscalYearManager.PreImport) lehnt es ab
                DataSet ds = NewClientQuery("Rückwärts AG", "RW", new DateTime(2028, 1, 1));
                ds.Tables["FiscalYear"].Rows[0]["dateUntil"] = new DateTime(2027, 12, 31);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, ds))
                    Assert.Equal(TzCommandError.INVALID_FISCALYEAR_DEFDATE, answer.Result);

                // und nichts davon bleibt: der Mandant steht nicht in der Liste
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                    Assert.DoesNotContain(answer.DS.Tables["Client"].Rows.Cast<DataRow>(), r => ((string)r["name"]).Trim() == "Rückwärts AG");
            }
        }

        [Fact]
        public void NewClientWithItsFiscalYearIsCreatedAndCanBeOpened()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);

                Guid clientGuid;
                int clientID;
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, NewClientQuery("Buchungen GmbH", "BU", new DateTime(2027, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow client = Assert.Single(answer.DS.Tables["Client"].Rows.Cast<DataRow>());
                    Assert.Equal("Buchungen GmbH", ((string)client["name"]).Trim());
                    clientGuid = (Guid)client["GUID"];
                    clientID = (int)client["clientID"];
                    Assert.NotEqual(Guid.Empty, clientGuid);
                    Assert.True((bool)answer.DS.Tables["ImportInfo"].Rows[0]["isNewClient"]);
                }

                // der neue Mandant steht in der Liste des Benutzers und lässt sich mit seinem Geschäftsjahr öffnen
                using (TzQuery answer = c.Ask(TzCommand.C_READ_A_CLIENT_LIST))
                    Assert.Contains(answer.DS.Tables["Client"].Rows.Cast<DataRow>(), r => (Guid)r["GUID"] == clientGuid);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    // die Antwort trägt die Geschäftsjahre aller Mandanten des Benutzers
                    DataRow fy = Assert.Single(answer.DS.Tables["FiscalYear"].Rows.Cast<DataRow>(), r => (int)r["clientFID"] == clientID);
                    Assert.Equal("2027", ((string)fy["name"]).Trim());
                    Assert.Equal(new DateTime(2027, 12, 31), ((DateTime)fy["dateUntil"]).Date);
                    Assert.Equal(answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"], fy["fiscalYearID"]);
                    // der Import legte auch die erste MWST-Periode des Mandanten an
                    Assert.Contains(answer.DS.Tables["VATPeriod"].Rows.Cast<DataRow>(), r => (int)r["clientFID"] == clientID);
                }
            }
        }

        /// <summary>Der Kontenplan des Mandanten (Zeile COA "Kontenplan"); zurück seine ID</summary>
        internal static int InsertChart(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int clientID)
        {
            var coa = new TzDBManager(info, TzTable.COA);
            coa.DataRow[TzCOAFilter.clientFID].Value = clientID;
            coa.DataRow[TzCOAFilter.name].Value = "Kontenplan";
            Assert.True(coa.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            return coa.DataRow.ID;
        }

        /// <summary>Ein Konto im Kontenplan des Mandanten (Zeilen COATreeView und Account, wie sie der Import anlegt)</summary>
        internal static int InsertAccount(Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo info, int coaID, string code, string name, TzAccountTypeEnum type, decimal startingBalance, bool inactive = false)
        {
            var tree = new TzDBManager(info, TzTable.COATreeView);
            tree.DataRow[TzCOATreeViewFilter.coaFID].Value = coaID;
            tree.DataRow[TzCOATreeViewFilter.type].Value = (byte)TzTreeItemType.Account;
            tree.DataRow[TzCOATreeViewFilter.code].Value = code;
            tree.DataRow[TzCOATreeViewFilter.name].Value = name;
            Assert.True(tree.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            var account = new TzDBManager(info, TzTable.Account);
            account.DataRow[TzAccountFilter.coaTreeViewFID].Value = tree.DataRow.ID;
            account.DataRow[TzAccountFilter.accTypeFID].Value = (int)type;
            account.DataRow[TzAccountFilter.startingBalance].Value = startingBalance;
            account.DataRow[TzAccountFilter.isInactiv].Value = inactive;
            Assert.True(account.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            return account.DataRow.ID;
        }

        [Fact]
        public void AccountsOfTheClientComeWithTheSchemasOfItsDataViews()
        {
            Guid clientGuid;
            int clientID, fiscalYearID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = NewClient(c, NewClientQuery("Konten AG", "KO", new DateTime(2026, 1, 1)), out clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    fiscalYearID = (int)answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"];
                }
            }

            // Kontenplan mit einem Bilanz- und einem Aufwandkonto, dazu der Saldo des Bankkontos im Geschäftsjahr
            int bankID;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = InsertChart(info, clientID);
                bankID = InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 1000m);
                InsertAccount(info, coaID, "6000", "Miete", TzAccountTypeEnum.Cost, 0m);
                InsertAccount(info, coaID, "1099", "Altes Konto", TzAccountTypeEnum.Assets, 0m, inactive: true);
                var balance = new TzDBManager(info, TzTable.Balance);
                balance.DataRow[TzBalanceFilter.fiscalYearFID].Value = fiscalYearID;
                balance.DataRow[TzBalanceFilter.accountFID].Value = bankID;
                balance.DataRow[TzBalanceFilter.amountDebit].Value = 500m;
                balance.DataRow[TzBalanceFilter.amountCredit].Value = 200m;
                Assert.True(balance.dbInsert() == TzCommandError.OK, info.LastError?.Message);
            }

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                // die Ansicht der Geschäftsjahre schickt die Bilanzkonten des Mandanten (OnAT.GetAccountTable) mit, auch
                // inaktive: Anfangssaldo 1000 + Soll 500 - Haben 200; das Aufwandkonto nicht
                using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow[] accounts = answer.DS.Tables["Account"].Rows.Cast<DataRow>().ToArray();
                    Assert.Equal(new[] { "1020", "1099" }, accounts.Select(r => ((string)r["code"]).Trim()));
                    DataRow bank = accounts[0];
                    Assert.Equal(bankID, (int)bank["accountID"]);
                    Assert.Equal("1020", ((string)bank["code"]).Trim());
                    Assert.Equal(clientID, (int)bank["clientFID"]);
                    Assert.Equal(1300m, Convert.ToDecimal(bank["balance"]));
                }

                // die Ansicht der Währungen bietet nur aktive Konten für Kursgewinn und -verlust an (ihr Schema: die
                // Ansicht zuerst ohne, dann wie der Client mit withSchema in ihrer DataViewInfo)
                var view = new DataTable("DataView");
                view.Columns.Add("dataViewEnumFID", typeof(int));
                view.Rows.Add((int)TzDataViewEnum.Currency);
                var ds = new DataSet("DS");
                ds.Tables.Add(view);
                using (TzQuery answer = c.Ask(TzCommand.CMD_DATAVIEW_GET, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Null(answer.DS.Tables["Account"]);
                    ds = new DataSet("DS");
                    ds.Tables.Add(answer.DS.Tables["DataView"].Copy());
                    ds.Tables.Add(answer.DS.Tables["DataViewInfo"].Copy());
                }
                ds.Tables["DataViewInfo"].Rows[0]["withSchema"] = true;
                using (TzQuery answer = c.Ask(TzCommand.CMD_DATAVIEW_GET, ds))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Equal(new[] { "1020", "6000" }, answer.DS.Tables["Account"].Rows.Cast<DataRow>().Select(r => ((string)r["code"]).Trim()));
                }
            }
        }

        /// <summary>Beleg mit Buchungen, wie ihn 024 TzClientManager.SaveTransaction schickt (Tabellen Transaction und Posting)</summary>
        internal static DataSet TransactionQuery(DateTime docDate, params (int account, decimal amount, bool isDebit)[] postings)
        {
            var ds = new DataSet("DS");
            var transaction = new TzDataRow(TzTable.Transaction);
            transaction[TzTransactionFilter.transactionTypeFID].Value = (int)TzTransactionType.Simple;
            transaction[TzTransactionFilter.docDate].Value = docDate;
            transaction[TzTransactionFilter.docNum].Value = -1;
            transaction[TzTransactionFilter.isConfirmed].Value = true;
            ds.Tables.Add(transaction.ExportToDataTable());
            DataTable postingTable = null;
            foreach (var p in postings)
            {
                var posting = new TzDataRow(TzTable.Posting);
                posting.Guid = Guid.NewGuid();
                posting[TzPostingFilter.accountFID].Value = p.account;
                posting[TzPostingFilter.amount].Value = p.amount;
                posting[TzPostingFilter.isDebit].Value = p.isDebit;
                posting[TzPostingFilter.text].Value = "Einlage";
                DataTable row = posting.ExportToDataTable();
                if (postingTable == null)
                {
                    postingTable = row.Clone();
                    ds.Tables.Add(postingTable);
                }
                postingTable.ImportRow(row.Rows[0]);
            }
            return ds;
        }

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026 und den Konten Kasse (1000) und Bank (1020)</summary>
        (Guid clientGuid, int fiscalYearID, int cashID, int bankID) ClientWithTwoAccounts(string name, string code)
        {
            Guid clientGuid;
            int clientID, fiscalYearID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = NewClient(c, NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    fiscalYearID = (int)answer.DS.Tables["Current"].Rows[0]["currFiscalYearFID"];
            }
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = InsertChart(info, clientID);
                int cashID = InsertAccount(info, coaID, "1000", "Kasse", TzAccountTypeEnum.Assets, 0m);
                int bankID = InsertAccount(info, coaID, "1020", "Bank", TzAccountTypeEnum.Assets, 0m);
                return (clientGuid, fiscalYearID, cashID, bankID);
            }
        }

        /// <summary>Salden der Bilanzkonten aus der Ansicht der Geschäftsjahre (OnAT.GetAccountTable, Balance-Zeilen)</summary>
        static decimal BalanceOf(Connection c, string code)
        {
            using (TzQuery answer = c.Ask(TzCommand.CMD_FISCALYEAR_LOAD))
            {
                Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                object balance = answer.DS.Tables["Account"].Rows.Cast<DataRow>().Single(r => ((string)r["code"]).Trim() == code)["balance"];
                return balance == DBNull.Value ? 0m : Convert.ToDecimal(balance);
            }
        }

        [Fact]
        public void BalancedTransactionIsPostedAndTheBalancesFollow()
        {
            var (clientGuid, fiscalYearID, cashID, bankID) = ClientWithTwoAccounts("Buchen AG", "BA");
            Guid firstID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                // Kasse an Bank 300: zwei Buchungen, Beleg im Geschäftsjahr 2026 mit der ersten Belegnummer
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 3, 15), (cashID, 300m, true), (bankID, 300m, false))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    DataRow transaction = Assert.Single(answer.DS.Tables["Transaction"].Rows.Cast<DataRow>());
                    firstID = (Guid)transaction["transactionID"];
                    Assert.Equal(fiscalYearID, (int)transaction["fiscalYearFID"]);
                    Assert.Equal(1, (int)transaction["docNum"]);
                    Assert.Equal(2, answer.DS.Tables["Posting"].Rows.Count);
                    Assert.All(answer.DS.Tables["Posting"].Rows.Cast<DataRow>(), p => Assert.Equal(transaction["transactionID"], p["transactionFID"]));
                }
                Assert.Equal(300m, BalanceOf(c, "1000"));
                Assert.Equal(-300m, BalanceOf(c, "1020"));

                // ein zweiter Beleg zählt weiter: Bank an Kasse 120
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 4, 1), (bankID, 120m, true), (cashID, 120m, false))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Equal(2, (int)answer.DS.Tables["Transaction"].Rows[0]["docNum"]);
                }
                Assert.Equal(180m, BalanceOf(c, "1000"));
                Assert.Equal(-180m, BalanceOf(c, "1020"));

                // der erste Beleg, geändert auf 50: seine alten Buchungen fallen aus den Salden, Nummer und ID bleiben
                DataSet changed = TransactionQuery(new DateTime(2026, 3, 15), (cashID, 50m, true), (bankID, 50m, false));
                changed.Tables["Transaction"].Rows[0]["transactionID"] = firstID;
                changed.Tables["Transaction"].Rows[0]["docNum"] = 1;
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, changed))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Equal(firstID, answer.DS.Tables["Transaction"].Rows[0]["transactionID"]);
                    Assert.Equal(1, (int)answer.DS.Tables["Transaction"].Rows[0]["docNum"]);
                    Assert.Equal(2, answer.DS.Tables["Posting"].Rows.Count);
                }
                Assert.Equal(-70m, BalanceOf(c, "1000"));
                Assert.Equal(70m, BalanceOf(c, "1020"));

                // ein nicht bestätigter Beleg wird gespeichert, geht aber nicht in die Salden
                DataSet provisional = TransactionQuery(new DateTime(2026, 6, 30), (cashID, 1000m, true), (bankID, 1000m, false));
                provisional.Tables["Transaction"].Rows[0]["isConfirmed"] = false;
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, provisional))
                {
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                    Assert.Equal(3, (int)answer.DS.Tables["Transaction"].Rows[0]["docNum"]);
                }
                Assert.Equal(-70m, BalanceOf(c, "1000"));
                Assert.Equal(70m, BalanceOf(c, "1020"));
            }
        }

        [Fact]
        public void UnbalancedTransactionIsRefusedAndNothingIsWritten()
        {
            var (clientGuid, fiscalYearID, cashID, bankID) = ClientWithTwoAccounts("Schief AG", "SA");
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));

                // Soll 100, Haben 90: die Differenz muss null sein
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 5, 2), (cashID, 100m, true), (bankID, 90m, false))))
                    Assert.Equal(TzCommandError.AT_INVALID_TRANSACTION_DIFFERENCE, answer.Result);
                // eine einzelne Buchung ist kein Beleg
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 5, 2), (cashID, 100m, true))))
                    Assert.Equal(TzCommandError.AT_INVALID_POSTING_COUNT, answer.Result);
                // ein Konto, das nicht zum Mandanten gehört
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 5, 2), (cashID, 100m, true), (999999, 100m, false))))
                    Assert.Equal(TzCommandError.AT_POSTING_LINK_ACCOUNT, answer.Result);
                // ausserhalb des Geschäftsjahres
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2027, 5, 2), (cashID, 100m, true), (bankID, 100m, false))))
                    Assert.Equal(TzCommandError.AT_CANT_SAVE_OUT_OF_PERIOD, answer.Result);
            }

            // nichts geschrieben: kein Beleg, keine Buchung, keine Saldozeile
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                var dbm = new TzDBManager(info, TzTable.Transaction);
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Equal, fiscalYearID);
                Assert.True(dbm.dbSelect(out DataTable transactions) == TzCommandError.OK, info.LastError?.Message);
                Assert.Empty(transactions.Rows);
                dbm = new TzDBManager(info, TzTable.Posting);
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzPostingFilter.accountFID, TzSQLOperator.IN, new System.Collections.ArrayList { cashID, bankID });
                Assert.True(dbm.dbSelect(out DataTable postings) == TzCommandError.OK, info.LastError?.Message);
                Assert.Empty(postings.Rows);
                dbm = new TzDBManager(info, TzTable.Balance);
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzBalanceFilter.fiscalYearFID, TzSQLOperator.Equal, fiscalYearID);
                Assert.True(dbm.dbSelect(out DataTable balances) == TzCommandError.OK, info.LastError?.Message);
                Assert.Empty(balances.Rows);
            }
        }

        [Fact]
        public void UserOfAGroupWithoutTheRightToPostIsRefused()
        {
            GroupAndUserWithoutRights();
            var (clientGuid, fiscalYearID, cashID, bankID) = ClientWithTwoAccounts("Lesen AG", "LA");

            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("erfasser", "geheim"))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, CurrentClient(clientGuid)))
                    Assert.True(answer.Result == TzCommandError.OK, Describe(answer));
                using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TransactionQuery(new DateTime(2026, 6, 1), (cashID, 50m, true), (bankID, 50m, false))))
                    Assert.Equal(TzCommandError.SECURITY_OPERATION_NOT_ALLOWED, answer.Result);
                // der Kontostand bleibt
                Assert.Equal(0m, BalanceOf(c, "1000"));
            }
        }
    }
}
