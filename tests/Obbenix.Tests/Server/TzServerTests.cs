using System;
using System.Data;
using System.Net;
using System.Net.Sockets;
using IxtaVik;
using JalraRex;
using JalraRex.Configurations;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>Ein TzServer (Einstellungen im Speicher, Port frei gewählt) für alle Tests der Klasse.</summary>
    public sealed class TzServerFixture : IDisposable
    {
        public TzServer Server { get; }

        public TzServerFixture()
        {
            TzServer.SetSettings(new InMemorySettingsProvider<TzServerSettings>());
            ObbenixInstance instance = TzServer.Settings.Current;
            instance.AllowRemoteConnections = false;
            instance.ServerPort = FreePort();
            Server = new TzServer();
            Assert.True(Server.SafeStart());
        }

        static ushort FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return (ushort)port;
        }

        /// <summary>Schickt eine Anfrage über eine neue Verbindung und liefert die Antwort des Servers.</summary>
        public TzQuery Ask(TzCommand cmd, DataSet ds = null)
        {
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, Server.Port);
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 30000;
                using (var send = new TzQuery(null, cmd) { DS = ds ?? new DataSet("DS") })
                    Assert.True(send.Send(stream, null), send.exception?.ToString());
                var answer = new TzQuery();
                Assert.True(answer.Read(stream, null), answer.exception?.ToString());
                return answer;
            }
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    /// <summary>Anfragen an einen im Test gestarteten TzServer über TCP.</summary>
    public class TzServerTests : IClassFixture<TzServerFixture>
    {
        readonly TzServerFixture fixture;

        public TzServerTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void UnknownCommandIsAnsweredWithItsError()
        {
            // CMD_SLEEP (Testbefehl) bedient kein Handler
            using (TzQuery answer = fixture.Ask(TzCommand.CMD_SLEEP))
            {
                Assert.Equal(TzCommand.CMD_SLEEP, answer.Cmd);
                Assert.Equal(TzCommandError.UNKNOWN_COMMAND, answer.Result);
            }
        }

        [Fact]
        public void CommandBeforeLoginIsRefused()
        {
            using (TzQuery answer = fixture.Ask(TzCommand.CMD_USER_GET_CERTIFICATE))
                Assert.Equal(TzCommandError.USER_NOT_LOGINED, answer.Result);
        }
    }
}
