using System;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
using Obbenix.Tests.SqlServer;
using TelneZa;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Das TelneZa-SDK (025 TelneZa.Manager) gegen den im Test gestarteten TzServer: Mandant wählen, Partei anlegen und
    /// über ihre Nummer und in der Liste wiederfinden.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class TelneZaServerTests
    {
        readonly TzServerFixture fixture;

        public TelneZaServerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        void Login(Manager manager)
        {
            string msg = null;
            bool logined = false;
            // nach einem Fehlversuch eines anderen Tests sperrt der Server kurz
            for (int i = 0; !logined && i < 50; i++)
            {
                logined = manager.Login("127.0.0.1:" + fixture.Server.Port, "TopUser", string.Empty, out msg);
                if (!logined) System.Threading.Thread.Sleep(100);
            }
            Assert.True(logined, msg);
        }

        [Fact]
        public void PartySavedUnderTheChosenClientIsFoundAgain()
        {
            using (var manager = new Manager())
            {
                Login(manager);

                TelneZa.Client client = manager.Clients.FirstOrDefault(c => c.Name == TzServerFixture.ClientName);
                Assert.NotNull(client);
                Assert.Equal(0, manager.SetGlobalClient(client));
                // die Geschäftsjahre hängen über die GUID des Mandanten an ihm
                Assert.Contains(client.FiscalYears, f => f.Name == TzServerFixture.FiscalYearName);
                Assert.Equal(0, manager.SetGlobalFiscalYear(client.FiscalYears.First(f => f.Name == TzServerFixture.FiscalYearName)));

                string name = "TelneZa Partei " + Guid.NewGuid().ToString("N").Substring(0, 8);
                var party = new Party { Name = name, ShortName = "TZ", Zip = "8000", City = "Zürich" };
                Assert.Equal(0, manager.SaveParty(party));
                Assert.True(party.PartyNum > 0);

                IParty found;
                Assert.Equal(0, manager.FindParty(party.PartyNum, out found));
                Assert.Equal(name, found.Name);
                Assert.Equal("Zürich", found.City);

                Assert.Equal(0, manager.LoadParties());
                Assert.Contains(manager.Parties, p => p.Name == name && p.PartyNum == party.PartyNum);
                Assert.Equal(0, manager.Logout());
            }
        }

        // Eine Partei ist Debitor und Kreditor: DeleteCreditor nimmt ihr nur die Kreditorenrolle.
        [Fact]
        public void DeleteCreditorRemovesTheCreditorRoleAndKeepsTheDebtor()
        {
            using (var manager = new Manager())
            {
                Login(manager);
                TelneZa.Client client = manager.Clients.First(c => c.Name == TzServerFixture.ClientName);
                Assert.Equal(0, manager.SetGlobalClient(client));
                var party = new Party { Name = "TelneZa Rollen " + Guid.NewGuid().ToString("N").Substring(0, 8), ShortName = "TR" };
                Assert.Equal(0, manager.SaveParty(party));
                using (var db = fixture.OpenDatabase())
                {
                    SqlStandInFixture.Exec(db, $"INSERT INTO [Debtor] ([partyFID], [noReminders], [maxReminderLevel]) VALUES ({party.ID}, 0, 0)");
                    SqlStandInFixture.Exec(db, $"INSERT INTO [Creditor] ([partyFID], [isInactiv]) VALUES ({party.ID}, 0)");
                }

                Assert.Equal(0, manager.DeleteCreditor(new Creditor { PartyFID = party.ID }));
                using (var db = fixture.OpenDatabase())
                {
                    Assert.Equal(0, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Creditor] WHERE [partyFID] = {party.ID}")));
                    Assert.Equal(1, Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT COUNT(*) FROM [Debtor] WHERE [partyFID] = {party.ID}")));
                }
                Assert.Equal(0, manager.Logout());
            }
        }

        // Ein Konto des Mandanten wird nach dem erneuten Wählen des Geschäftsjahrs (leert den Saldenspeicher) wieder
        // gefunden, und sein neuer Anfangsbestand kommt vom Server statt aus dem alten Speicher.
        [Fact]
        public void AccountIsFoundAgainAfterTheFiscalYearIsChosenAndShowsItsNewStartingBalance()
        {
            string code = "9" + new Random().Next(100, 999);
            using (var db = fixture.OpenDatabase())
            {
                int clientID = Convert.ToInt32(SqlStandInFixture.Exec(db, "SELECT [clientID] FROM [Client] WHERE [name] = @n", null,
                    new System.Data.SqlClient.SqlParameter("@n", TzServerFixture.ClientName)));
                int fiscalYear = Convert.ToInt32(SqlStandInFixture.Exec(db, $"SELECT [fiscalYearID] FROM [FiscalYear] WHERE [clientFID] = {clientID}"));
                object coa = SqlStandInFixture.Exec(db, $"SELECT [coaID] FROM [COA] WHERE [clientFID] = {clientID} AND [isMaster] = 1");
                if (coa == null || coa == DBNull.Value)
                    coa = SqlStandInFixture.Exec(db, $"INSERT INTO [COA] ([clientFID], [name], [isMaster]) VALUES ({clientID}, 'KMU', 1); SELECT SCOPE_IDENTITY()");
                TzAccountsTests.Account(db, Convert.ToInt32(coa), fiscalYear, code, global::IxtaVik.TzAccountTypeEnum.Assets, 0m, 0m, 0m);
            }
            using (var manager = new Manager())
            {
                Login(manager);
                TelneZa.Client client = manager.Clients.First(c => c.Name == TzServerFixture.ClientName);
                Assert.Equal(0, manager.SetGlobalClient(client));
                TelneZa.FiscalYear year = client.FiscalYears.First(f => f.Name == TzServerFixture.FiscalYearName);
                Assert.Equal(0, manager.SetGlobalFiscalYear(year));

                Assert.Equal(0, (int)manager.LoadAccountsByDates(year.DateFrom, year.DateUntil));
                Assert.NotNull(manager.FindAccount(code));
                Assert.Equal(0, manager.SetGlobalFiscalYear(year));
                var found = (TelneZa.Account)manager.FindAccount(code);
                Assert.NotNull(found);

                Assert.Equal(0, (int)manager.SetAccountStartingBalance(found, 250m, 250m));
                Assert.Equal(250m, found.StartingBalance);
                Assert.Equal(0, manager.Logout());
            }
        }
    }
}
