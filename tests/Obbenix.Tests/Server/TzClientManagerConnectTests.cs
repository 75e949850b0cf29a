using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IxtaVik;
using PelvaTor;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>
    /// Ein Listener auf 127.0.0.1, der wie der Server antwortet: Login mit einem Fehler und der Tabelle ErrorMessage,
    /// alle anderen Anfragen leer mit NONE. Er merkt sich die Befehle, die ankommen.
    /// </summary>
    public sealed class LoginRefusingServer : IDisposable
    {
        public const TzCommandError LoginError = TzCommandError.FAULT;
        public const string LoginMessage = "Falsches Passwort";

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Thread thread;
        public readonly System.Collections.Concurrent.ConcurrentQueue<TzCommand> Received = new System.Collections.Concurrent.ConcurrentQueue<TzCommand>();

        public LoginRefusingServer()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var query = new TzQuery();
                        while (query.WaitData(stream, null) && query.Read(stream, null))
                        {
                            Received.Enqueue(query.Cmd);
                            using (var answer = new TzQuery(null, query.Cmd) { CmdGUID = query.CmdGUID, QueryType = query.QueryType })
                            {
                                if (query.Cmd == TzCommand.Login)
                                {
                                    answer.Result = LoginError;
                                    var t = answer.DS.Tables.Add("ErrorMessage");
                                    t.Columns.Add("message", typeof(string));
                                    t.Rows.Add(LoginMessage);
                                }
                                else
                                {
                                    answer.Result = TzCommandError.NONE;
                                    answer.Empty = true;
                                }
                                answer.Send(stream, null);
                            }
                            query = new TzQuery();
                        }
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is InvalidOperationException || e is ObjectDisposedException)
            {
                // Listener gestoppt (je nach Zeitpunkt meldet Mono das als "Not listening")
            }
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>Der Client von 024 (TzClientManager) über TCP gegen einen Listener, der wie der Server antwortet.</summary>
    public class TzClientManagerConnectTests : IClassFixture<LoginRefusingServer>
    {
        readonly LoginRefusingServer server;

        public TzClientManagerConnectTests(LoginRefusingServer server)
        {
            this.server = server;
        }

        [Fact]
        public void LoginRefusedByTheServerComesBackWithItsErrorAndMessage()
        {
            using (var manager = new TzClientManager(true, false))
            {
                manager.ServerAddress = "127.0.0.1:" + server.Port;
                manager.LoginName = "admin";
                manager.Password = "falsch";

                string message;
                Assert.True(manager.Connect(out message), message);
                Assert.False(manager.Login(out message));

                Assert.Equal(LoginRefusingServer.LoginMessage, message);
                Assert.Equal(LoginRefusingServer.LoginError, manager.CmdError);
                Assert.Contains(TzCommand.Login, server.Received);
                Assert.False(manager.IsLogined);
            }
        }
    }
}
