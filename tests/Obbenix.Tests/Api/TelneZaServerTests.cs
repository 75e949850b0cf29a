using System;
using System.Linq;
using IxtaVik;
using Obbenix.Tests.Server;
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

        [Fact]
        public void PartySavedUnderTheChosenClientIsFoundAgain()
        {
            using (var manager = new Manager())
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
    }
}
