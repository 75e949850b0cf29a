using System;
using DradaVel;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Die SAPI (DradaVel.ManagerNoGUI über 024s TzClientManager) gegen einen im Test gestarteten TzServer,
    /// so gerufen, wie es ein COM-Client tut: nur über IManager.
    /// </summary>
    public class SapiManagerTests : IClassFixture<TzServerFixture>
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
                Assert.True(manager.Login(address, "TopUser", string.Empty, out msg), msg);
                Assert.True(manager.IsLogined);
                Assert.True(fixture.Server.CheckIsLogined("TopUser"));
                Assert.Equal(0, manager.Logout());
                Assert.False(fixture.Server.CheckIsLogined("TopUser"));

                // danach (der Server sperrt nach einem Fehlversuch kurz) mit falschem Passwort
                Assert.False(manager.Login(address, "TopUser", "falsch", out msg));
                Assert.False(manager.IsLogined);
                Assert.False(string.IsNullOrEmpty(msg));
                string caption, message, description;
                Assert.Equal((int)TzCommandError.InvalidLoginOrPassword, manager.GetLastError(out caption, out message, out description));
            }
            finally
            {
                ((IDisposable)manager).Dispose();
            }
        }
    }

    /// <summary>
    /// Die Anmeldemaske der SAPI (DradaVel.TzFormLogin) unter Xvfb; ein eigener Server, damit die Sperre nach dem
    /// falschen Passwort der anderen Klasse sie nicht trifft.
    /// </summary>
    public class SapiLoginFormTests : IClassFixture<TzServerFixture>
    {
        readonly TzServerFixture fixture;

        public SapiLoginFormTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LoginWindowLogsInThroughTheLoginForm()
        {
            // Manager mit GUI: LoginWindow zeigt DradaVel.TzFormLogin; mit automatischer Anmeldung klickt die Maske
            // selbst auf OK und schliesst sich nach der Anmeldung
            using (var manager = new Manager())
            {
                manager.ServerAddress = "127.0.0.1:" + fixture.Server.Port;
                manager.LoginName = "TopUser";
                manager.Password = string.Empty;
                ((IManager)manager).IsAutoLogin = true;

                Assert.True(((IManager)manager).LoginWindow());
                Assert.True(fixture.Server.CheckIsLogined("TopUser"));
                Assert.Equal(0, ((IManager)manager).Logout());
            }
        }
    }
}
