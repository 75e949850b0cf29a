using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Wiederkehrende Buchungen (009 OnRecurrentTransaction): speichern, über CMD_RECURRENT_TRANSACTION_GET lesen und über
    /// CMD_RECURRENT_TRANSACTION_DELETE löschen, die gewählten zum Erzeugen über CMD_CUSTOM_RECURRENT_TRANSACTION lesen,
    /// über TCP an den TzServer der Testsammlung. Die Demo-Lizenz enthält keine
    /// wiederkehrenden Buchungen (TzTableLicense RecurrentTransaction): Schreiben wird abgewiesen, Lesen liefert leere Tabellen.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class RecurrentTransactionCommandTests
    {
        readonly TzServerFixture fixture;

        public RecurrentTransactionCommandTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Angemeldet als TopUser im Mandanten clientGuid</summary>
        Connection Open(Guid clientGuid)
        {
            Connection c = fixture.Connect();
            using (TzQuery answer = c.Login("TopUser", string.Empty))
                Assert.Equal(TzCommandError.OK, answer.Result);
            using (TzQuery answer = c.Ask(TzCommand.CMD_GLOBAL_CLIENT_SET, TzBooksTests.CurrentClient(clientGuid)))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return c;
        }

        /// <summary>Anfrage mit der Tabelle RecurrentTransaction und den IDs</summary>
        static DataSet IdQuery(params Guid[] ids)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("RecurrentTransaction");
            table.Columns.Add("recurrentTransactionID", typeof(Guid));
            foreach (Guid id in ids)
                table.Rows.Add(id);
            return ds;
        }

        static void Exec(SqlConnection db, string sql, params SqlParameter[] pars)
        {
            using (var cmd = new SqlCommand(sql, db))
            {
                cmd.Parameters.AddRange(pars);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void RecurrentTransactionUnderDemoLicenceIsRefusedHiddenAndDeleted()
        {
            Guid clientGuid;
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery("Abgrenzung AG", "AB", new DateTime(2026, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
                    clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                }
            }

            // wiederkehrende Buchung mit zwei Buchungen: Miete 1200 monatlich abgegrenzt
            Guid id = Guid.NewGuid();
            int rentID, deferralID;
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                var coa = new TzDBManager(info, TzTable.COA);
                coa.DataRow[TzCOAFilter.clientFID].Value = clientID;
                coa.DataRow[TzCOAFilter.name].Value = "Kontenplan";
                Assert.True(coa.dbInsert() == TzCommandError.OK, info.LastError?.Message);
                rentID = TzBooksTests.InsertAccount(info, coa.DataRow.ID, "6000", "Miete", TzAccountTypeEnum.Cost, 0m);
                deferralID = TzBooksTests.InsertAccount(info, coa.DataRow.ID, "1300", "Aktive Rechnungsabgrenzung", TzAccountTypeEnum.Assets, 0m);

                // speichern über die Datenschicht des Servers: die Demo-Lizenz enthält keine wiederkehrenden Buchungen
                var rt = new TzDBManager(info, TzTable.RecurrentTransaction);
                rt.DataRow[TzRecurrentTransactionFilter.recurrentTransactionID].Value = id;
                rt.DataRow[TzRecurrentTransactionFilter.clientFID].Value = clientID;
                rt.DataRow[TzRecurrentTransactionFilter.dateFrom].Value = new DateTime(2026, 1, 1);
                rt.DataRow[TzRecurrentTransactionFilter.dateUntil].Value = new DateTime(2026, 12, 31);
                rt.DataRow[TzRecurrentTransactionFilter.dateValue].Value = new DateTime(2026, 1, 1);
                rt.DataRow[TzRecurrentTransactionFilter.deferralAccountFID].Value = deferralID;
                rt.DataRow[TzRecurrentTransactionFilter.accrualAccountFID].Value = rentID;
                Assert.Equal(TzCommandError.LICENSE_NO_LICENSE, rt.dbInsert());

                // die Daten, wie sie eine lizenzierte Installation gespeichert hätte, direkt in die Datenbank
                Exec(db, "INSERT INTO RecurrentTransaction (recurrentTransactionID, clientFID, dateFrom, dateUntil, dateValue, deferralAccountFID, accrualAccountFID) VALUES (@id, @client, '2026-01-01', '2026-12-31', '2026-01-01', @deferral, @rent)",
                    new SqlParameter("@id", id), new SqlParameter("@client", clientID), new SqlParameter("@deferral", deferralID), new SqlParameter("@rent", rentID));
                int index = 0;
                foreach (var (account, debit) in new[] { (rentID, true), (deferralID, false) })
                    Exec(db, "INSERT INTO RecurrentPosting (recurrentPostingID, recurrentTransactionFID, accountFID, amount, fcAmount, exchangeRate, text, isDebit, postingIndex) VALUES (NEWID(), @id, @account, 1200, 1200, 1, 'Miete', @debit, @index)",
                        new SqlParameter("@id", id), new SqlParameter("@account", account), new SqlParameter("@debit", debit), new SqlParameter("@index", ++index));
            }

            using (Connection c = Open(clientGuid))
            {
                // lesen: der Befehl antwortet, die Demo-Lizenz verbirgt aber die Daten der wiederkehrenden Buchungen
                // (TzDBManager.dbFill mit HideLicenseError): leere Tabellen im Schema der Maske
                using (TzQuery answer = c.Ask(TzCommand.CMD_RECURRENT_TRANSACTION_GET, IdQuery(id)))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Empty(answer.DS.Tables["RecurrentTransaction"].Rows);
                    Assert.Empty(answer.DS.Tables["RecurrentPosting"].Rows);
                    Assert.True(answer.DS.Tables["RecurrentPosting"].Columns.Contains("accountCode"));
                    Assert.True(answer.DS.Tables.Contains("Account"));
                }

                // löschen (TzRemover): danach ist sie samt Buchungen aus der Datenbank
                using (TzQuery answer = c.Ask(TzCommand.CMD_RECURRENT_TRANSACTION_DELETE, IdQuery(id)))
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            }
            using (var db = fixture.OpenDatabase())
            {
                Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM RecurrentTransaction WHERE recurrentTransactionID = '" + id + "'", db).ExecuteScalar()));
                Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM RecurrentPosting WHERE recurrentTransactionFID = '" + id + "'", db).ExecuteScalar()));
            }
        }

        [Fact]
        public void ReadingTwoRecurrentTransactionsAtOnceIsRefused()
        {
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                // CMD_RECURRENT_TRANSACTION_GET verlangt genau eine Zeile
                using (TzQuery answer = c.Ask(TzCommand.CMD_RECURRENT_TRANSACTION_GET, IdQuery(Guid.NewGuid(), Guid.NewGuid())))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }

        [Fact]
        public void RecurrentTransactionsToCreateAnswerTheTablesOfTheFormBehindTheDemoLicence()
        {
            Guid clientGuid;
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                using (TzQuery answer = c.Ask(TzCommand.CMD_CLIENT_NEW, TzBooksTests.NewClientQuery("Erzeugen AG", "EZ", new DateTime(2026, 1, 1))))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    clientGuid = (Guid)answer.DS.Tables["Client"].Rows[0]["GUID"];
                    clientID = (int)answer.DS.Tables["Client"].Rows[0]["clientID"];
                }
            }
            Guid id = Guid.NewGuid();
            using (var db = fixture.OpenDatabase())
                Exec(db, "INSERT INTO RecurrentTransaction (recurrentTransactionID, clientFID, dateFrom, dateUntil, dateValue) VALUES (@id, @client, '2026-01-01', '2026-12-31', '2026-01-31')",
                    new SqlParameter("@id", id), new SqlParameter("@client", clientID));

            // die Anfrage von TzClient.GetRecurrentTransactionsToCreate
            DataSet query = IdQuery(id);
            DataTable settings = query.Tables.Add("RecurrentSettings");
            settings.Columns.Add("executionDate", typeof(DateTime));
            settings.Columns.Add("checkIsExecuted", typeof(bool));
            settings.Columns.Add("dailyRounding", typeof(bool));
            settings.Rows.Add(new DateTime(2026, 6, 30), true, false);
            using (Connection c = Open(clientGuid))
            {
                // Nummernkreise, Jokertexte, Kopf und Buchungen für TzFormRecurrentTransactionCreate.Fill; die Demo-Lizenz
                // verbirgt die wiederkehrenden Buchungen
                using (TzQuery answer = c.Ask(TzCommand.CMD_CUSTOM_RECURRENT_TRANSACTION, query))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.True(answer.DS.Tables["NumRange"].Columns.Contains("isDefault"));
                    Assert.True(answer.DS.Tables["DefaultText"].Columns.Contains("textIndex"));
                    Assert.Empty(answer.DS.Tables["RecurrentTransaction"].Rows);
                    Assert.True(answer.DS.Tables["RecurrentPosting"].Columns.Contains("contraAccount"));
                }
                // ohne die Einstellungen des Erzeugens
                query.Tables.Remove("RecurrentSettings");
                using (TzQuery answer = c.Ask(TzCommand.CMD_CUSTOM_RECURRENT_TRANSACTION, query))
                    Assert.NotEqual(TzCommandError.OK, answer.Result);
            }
        }
    }
}
