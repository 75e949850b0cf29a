using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Der Lauf der Konsolidierung (CMD_CONSOLIDATION_GENERATE), geschickt wie 015 TzFormConsolidationData.Save: zwei
    /// Mitglieder mit Belegen, die Konsolidierung mit denselben Konten und einem Gegenkonto. Die Demo-Lizenz enthält keine
    /// Konsolidierung (TzTableLicense der Tabelle ConsolidationClient): die Mitglieder werden daher in der Datenbank
    /// eingetragen, und der Lauf endet an der Lizenzprüfung; mit einer Lizenz entsteht dahinter je Mitglied ein Beleg mit
    /// dessen Soll und Haben je Konto.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class ConsolidationGenerateTests
    {
        readonly TzServerFixture fixture;

        public ConsolidationGenerateTests(TzServerFixture fixture)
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

        /// <summary>Neuer Mandant mit Geschäftsjahr 2026 und den Konten codes; zurück GUID, ID und die Konto-IDs</summary>
        (Guid guid, int id, int[] accounts) ClientWithAccounts(string name, string code, params string[] codes)
        {
            Guid clientGuid;
            int clientID;
            using (Connection c = fixture.Connect())
            {
                using (TzQuery answer = c.Login("TopUser", string.Empty))
                    Assert.Equal(TzCommandError.OK, answer.Result);
                clientGuid = TzBooksTests.NewClient(c, TzBooksTests.NewClientQuery(name, code, new DateTime(2026, 1, 1)), out clientID);
            }
            using (var db = fixture.OpenDatabase())
            {
                var info = new Obbenix.Tests.Database.CompanyDatabaseTests.OpenDBInfo(db, "TopUser");
                int coaID = TzBooksTests.InsertChart(info, clientID);
                int[] accounts = codes.Select(a => TzBooksTests.InsertAccount(info, coaID, a, "Konto " + a, TzAccountTypeEnum.Assets, 0m)).ToArray();
                return (clientGuid, clientID, accounts);
            }
        }

        /// <summary>Mitglied mit einem Beleg: Kasse (1000) an Bank (1020) amount am 15.3.2026</summary>
        Guid MemberWithPosting(string name, string code, decimal amount)
        {
            var member = ClientWithAccounts(name, code, "1000", "1020");
            using (Connection c = Open(member.guid))
            using (TzQuery answer = c.Ask(TzCommand.CMD_TRANSACTION_SAVE, TzBooksTests.TransactionQuery(new DateTime(2026, 3, 15),
                (member.accounts[0], amount, true), (member.accounts[1], amount, false))))
                Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
            return member.guid;
        }

        /// <summary>Die Einstellungen des Laufs, wie TzFormConsolidationData.Save sie schickt</summary>
        static DataSet Settings(int numRangeFID, int contraAccountFID)
        {
            var ds = new DataSet("DS");
            DataTable table = ds.Tables.Add("ConsolidationSettings");
            table.Columns.Add("perDate", typeof(DateTime));
            table.Columns.Add("docNum", typeof(int));
            table.Columns.Add("numrangeFID", typeof(int));
            table.Columns.Add("contraAccountFID", typeof(int));
            table.Columns.Add("docType", typeof(string));
            table.Columns.Add("postingText", typeof(string));
            table.Columns.Add("separateMonth", typeof(bool));
            table.Columns.Add("separateDebitCredit", typeof(bool));
            table.Columns.Add("removePrevious", typeof(bool));
            table.Rows.Add(new DateTime(2026, 12, 31), 1, numRangeFID, contraAccountFID, "KO", "Konsolidierung", false, false, true);
            return ds;
        }

        [Fact]
        public void GenerateSumsTheMembersBalancesBehindTheDemoLicence()
        {
            Guid first = MemberWithPosting("Konso Tochter Eins AG", "KT1", 100m);
            Guid second = MemberWithPosting("Konso Tochter Zwei AG", "KT2", 40m);
            var master = ClientWithAccounts("Konso Holding AG", "KH", "1000", "1020", "9900");
            using (var db = fixture.OpenDatabase())
                foreach (Guid member in new[] { first, second })
                    new SqlCommand(string.Format("INSERT INTO [ConsolidationClient] (masterClientGUID, childClientGUID) VALUES ('{0}', '{1}')",
                        master.guid, member), db).ExecuteNonQuery();

            using (Connection c = Open(master.guid))
            {
                // die Maske des Laufs: Nummernkreise und Konten der Konsolidierung (015 TzGridConsolidation.GenerateConsolidation)
                int numRangeFID;
                using (TzQuery answer = c.Ask(TzCommand.ConsolidationRunToGenerateData))
                {
                    Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
                    Assert.Contains(answer.DS.Tables["Account"].Rows.Cast<DataRow>(), r => (int)r["accountID"] == master.accounts[2]);
                    numRangeFID = answer.DS.Tables["NumRange"].Rows.Count > 0 ? (int)answer.DS.Tables["NumRange"].Rows[0][0] : -1;
                }
                // die Lizenz verbirgt die Mitglieder (TzDBManager.HideLicenseError): der Lauf findet keine und bucht nichts
                using (TzQuery answer = c.Ask(TzCommand.CMD_CONSOLIDATION_GENERATE, Settings(numRangeFID, master.accounts[2])))
                    Assert.True(answer.Result == TzCommandError.CONSOLIDATION_NO_CLIENT, TzBooksTests.Describe(answer));
            }
            // keine Belege in der Konsolidierung; die Mitglieder wieder ausgetragen (der Server ist mit anderen Klassen geteilt)
            using (var db = fixture.OpenDatabase())
            {
                Assert.Equal(0, Convert.ToInt32(new SqlCommand("SELECT COUNT(*) FROM [Transaction] t JOIN [FiscalYear] f ON t.fiscalYearFID = f.fiscalYearID WHERE f.clientFID = " + master.id, db).ExecuteScalar()));
                new SqlCommand(string.Format("DELETE FROM [ConsolidationClient] WHERE masterClientGUID = '{0}'", master.guid), db).ExecuteNonQuery();
            }
        }
    }
}
