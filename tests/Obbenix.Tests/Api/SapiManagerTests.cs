using System;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Die SAPI (DradaVel.Manager/ManagerNoGUI über 024s TzClientManager) gegen einen im Test gestarteten TzServer,
    /// so gerufen, wie es ein COM-Client tut: nur über IManager; die Anmeldemaske unter Xvfb.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class SapiManagerTests
    {
        readonly TzServerFixture fixture;

        public SapiManagerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LogsInAndOutAndAWrongPasswordComesBackWithTheServersError()
        {
            string address = "127.0.0.1:" + fixture.Server.Port;
            IManager manager = new ManagerNoGUI();
            try
            {
                string msg;
                Assert.True(LoginAfterLock(manager, address, out msg), msg);
                Assert.True(manager.IsLogined);
                Assert.Equal(0, manager.Logout());

                // danach (der Server sperrt nach einem Fehlversuch kurz) mit falschem Passwort
                Assert.False(manager.Login(address, "TopUser", "falsch", out msg));
                Assert.False(manager.IsLogined);
                Assert.False(string.IsNullOrEmpty(msg));
                string caption, message, description;
                Assert.Equal((int)TzCommandError.InvalidLoginOrPassword, manager.GetLastError(out caption, out message, out description));

                // die kurze Sperre nach dem Fehlversuch abwarten, damit andere Tests anmelden können
                Assert.True(LoginAfterLock(manager, address, out msg), msg);
                manager.Logout();
            }
            finally
            {
                ((IDisposable)manager).Dispose();
            }
        }

        [Fact]
        public void PartyIsSavedWithTheNextNumberAndFoundByNumberAndInTheList()
        {
            IManager manager = new ManagerNoGUI();
            try
            {
                string msg;
                Assert.True(LoginAfterLock(manager, "127.0.0.1:" + fixture.Server.Port, out msg), msg);
                IClient client = null;
                foreach (IClient c in manager.Clients)
                    if (c.Name == TzServerFixture.ClientName) client = c;
                Assert.NotNull(client);
                Assert.Equal(0, manager.SetGlobalClient(client));

                string name = "SAPI Partei " + Guid.NewGuid().ToString("N").Substring(0, 8);
                IParty first = new Party { Name = name, ShortName = "SAPI1", Zip = "3000", City = "Bern" };
                Assert.Equal(0, manager.SaveParty(first));
                Assert.True(first.ID > 0);
                IParty second = new Party { Name = name + " 2", ShortName = "SAPI2" };
                Assert.Equal(0, manager.SaveParty(second));
                // neue Parteien ohne Nummer: die nächste des Mandanten
                Assert.Equal(first.PartyNum + 1, second.PartyNum);

                // geändert und wieder gespeichert: dieselbe Partei, die Nummer bleibt
                first.City = "Thun";
                Assert.Equal(0, manager.SaveParty(first));
                IParty found;
                Assert.Equal(0, manager.FindParty(first.PartyNum, out found));
                Assert.Equal(first.ID, found.ID);
                Assert.Equal(name, found.Name);
                Assert.Equal("3000", found.Zip);
                Assert.Equal("Thun", found.City);

                Assert.Equal((int)TzCommandError.PARTY_NOT_FOUND, manager.FindParty(second.PartyNum + 1000, out found));

                Assert.Equal(0, manager.LoadParties());
                int listed = 0;
                foreach (IParty p in manager.Parties)
                    if (p.Name.StartsWith(name)) listed++;
                Assert.Equal(2, listed);
                Assert.Equal(0, manager.Logout());
            }
            finally
            {
                ((IDisposable)manager).Dispose();
            }
        }

        [Fact]
        public void ReportIsPrintedOverTheFileOfAnEarlierPrint()
        {
            // ein Bericht (Postleitzahlen) eines neuen Mandanten, angelegt wie im Test der Stammdatenberichte
            string name = "SAPI Bericht " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid report;
            var c = (JalraRex.TzNetClient)fixture.Server.CreateNetClient();
            try
            {
                CommandSession.LoginTopUser(c);
                int clientID = CommandSession.NewCurrentClient(c, TzBooksTests.NewClientQuery(name, "SB", new DateTime(2025, 1, 1)));
                CommandSession.Open(c);
                report = Jobs.VatReportTests.Report(c, clientID, TzReportType.MD_ZIP_CODE, "Postleitzahlen");
                CommandSession.Done(c);
            }
            finally
            {
                c.Close();
            }
            // die Datei eines früheren Drucks liegt schon am Ziel
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, "früherer Druck");
            IManager manager = new ManagerNoGUI();
            try
            {
                string msg;
                Assert.True(LoginAfterLock(manager, "127.0.0.1:" + fixture.Server.Port, out msg), msg);
                IClient client = null;
                foreach (IClient cl in manager.Clients)
                    if (cl.Name == name) client = cl;
                Assert.Equal(0, manager.SetGlobalClient(client));
                Assert.Equal(0, manager.PrintReport(new Report { ID = report }, (int)combit.Reporting.LlExportTarget.Xml, file));
                Assert.NotEqual("früherer Druck", System.IO.File.ReadAllText(file));
                Assert.Equal(0, manager.Logout());
            }
            finally
            {
                ((IDisposable)manager).Dispose();
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// Anmeldung als TopUser; solange der Server das Konto nach einem Fehlversuch kurz sperrt, erneut
        /// </summary>
        static bool LoginAfterLock(IManager manager, string address, out string msg)
        {
            // ohne TLS: die Einstellungen des Clients merken sich UseSSL eines früheren Tests (TLS-Anmeldung am selben Server)
            manager.UseSSL = false;
            for (int i = 0; ; i++)
            {
                if (manager.Login(address, "TopUser", string.Empty, out msg))
                    return true;
                string caption, message, description;
                if (i == 50 || manager.GetLastError(out caption, out message, out description) != (int)TzCommandError.AccountLockedTryLater)
                    return false;
                System.Threading.Thread.Sleep(100);
            }
        }

        [Fact]
        public void LoginWindowLogsInThroughTheLoginForm()
        {
            // Manager mit GUI: LoginWindow zeigt DradaVel.TzFormLogin; mit automatischer Anmeldung klickt die Maske
            // selbst auf OK und schliesst sich nach der Anmeldung
            using (var probe = new ManagerNoGUI())
            {
                // eine Sperre nach einem Fehlversuch eines anderen Tests zeigte die Maske als Meldung
                string msg;
                Assert.True(LoginAfterLock(probe, "127.0.0.1:" + fixture.Server.Port, out msg), msg);
                probe.Logout();
            }
            using (var manager = new Manager())
            {
                manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                manager.LoginName = "TopUser";
                manager.Password = string.Empty;
                ((IManager)manager).UseSSL = false;
                ((IManager)manager).IsAutoLogin = true;

                Assert.True(((IManager)manager).LoginWindow());
                Assert.True(((IManager)manager).IsLogined);
                Assert.Equal(0, ((IManager)manager).Logout());
            }
        }
    }
}
