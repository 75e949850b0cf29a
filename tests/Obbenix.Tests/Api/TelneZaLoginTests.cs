using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Die Gegenseite der TelneZa-Anmeldung: ein Socket auf 127.0.0.1, der Anfragen mit dem Leitungsformat des Servers
    /// (IxtaVik.TzQuery) liest und die Anmeldung ablehnt, wie es der Server bei falschem Passwort tut
    /// (GLOBAL_LOGIN_FAILED mit Tabelle ErrorMessage). Ein Listener für alle Tests der Klasse.
    /// </summary>
    public sealed class LoginRefusingSocket : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly CancellationTokenSource cts = new CancellationTokenSource();

        public LoginRefusingSocket()
        {
            listener.Start();
            Task.Run(() => AcceptLoop());
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>Die letzte gelesene Anfrage (Befehl und Daten, wie sie beim Server ankommen).</summary>
        public TzQuery LastRequest { get; private set; }

        async Task AcceptLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                var _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                while (!cts.IsCancellationRequested)
                {
                    var request = new TzQuery();
                    if (!request.Read(stream, null))
                        return;
                    LastRequest = request;
                    using (var answer = new TzQuery(request))
                    {
                        answer.DS = new DataSet("DS");
                        answer.Result = TzCommandError.GLOBAL_LOGIN_FAILED;
                        var t = answer.DS.Tables.Add("ErrorMessage");
                        t.Columns.Add("message", typeof(string));
                        t.Rows.Add("Login or password is wrong");
                        if (!answer.Send(stream, null))
                            return;
                    }
                }
            }
        }

        public void Dispose()
        {
            cts.Cancel();
            listener.Stop();
        }
    }

    public class TelneZaLoginTests : IClassFixture<LoginRefusingSocket>
    {
        readonly LoginRefusingSocket server;

        public TelneZaLoginTests(LoginRefusingSocket server)
        {
            this.server = server;
        }

        [Fact]
        public void WrongPassword_LoginReachesServerAndComesBackRefused()
        {
            using (var manager = new TelneZa.Manager())
            {
                string msg;
                bool ok = manager.Login("127.0.0.1:" + server.Port, "TopUser", "falsch", out msg);

                Assert.False(ok);
                Assert.False(manager.IsLogined);
                Assert.Equal("Login or password is wrong", msg);

                // beim Server kam die Anmeldung mit dem Befehl und den Feldern an, die er liest
                TzQuery request = server.LastRequest;
                Assert.Equal(TzCommand.CMD_GLOBAL_LOGIN, request.Cmd);
                DataRow login = request.DS.Tables["GlobalLogin"].Rows[0];
                Assert.Equal("TopUser", login["login"]);
                Assert.Equal("falsch", login["password"]);

                string caption, message, description;
                int error = manager.GetLastError(out caption, out message, out description);
                Assert.Equal((int)TzCommandError.GLOBAL_LOGIN_FAILED, error);
                Assert.Equal("Login or password is wrong", message);
            }
        }
    }
}
