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

        /// <summary>
        /// Anmeldung als TopUser; solange der Server das Konto nach einem Fehlversuch kurz sperrt, erneut
        /// </summary>
        static bool LoginAfterLock(IManager manager, string address, out string msg)
        {
            for (int i = 0; ; i++)
            {
                if (manager.Login(address, "TopUser", string.Empty, out msg))
                    return true;
                string caption, message, description;
                if (i == 50 || manager.GetLastError(out caption, out message, out description) != (int)TzCommandError.NotCompatibleLogin)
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
                ((IManager)manager).IsAutoLogin = true;

                Assert.True(((IManager)manager).LoginWindow());
                Assert.True(((IManager)manager).IsLogined);
                Assert.Equal(0, ((IManager)manager).Logout());
            }
        }
    }
}
