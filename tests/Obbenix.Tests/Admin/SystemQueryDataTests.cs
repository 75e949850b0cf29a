using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using IxtaVik;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Admin
{
    /// <summary>
    /// Abfragedaten der Systembefehle zwischen Server-Agent und Server (TzQueryData) über das Leitungsformat.
    /// </summary>
    public class SystemQueryDataTests : IClassFixture<LoopbackListener>
    {
        readonly LoopbackListener listener;

        public SystemQueryDataTests(LoopbackListener listener)
        {
            this.listener = listener;
        }

        // Schickt query über einen Socket und liefert die gelesene Abfrage
        TzQuery Cross(TzQuery query)
        {
            listener.Connect(out TcpClient client, out TcpClient server);
            using (client)
            using (server)
            {
                var read = new TzQuery();
                Assert.True(query.Send(client.GetStream(), new TzQueryOutOfMemoryHandler()), query.exception?.ToString());
                Assert.True(read.WaitData(server.GetStream(), new ManualResetEvent(false)));
                Assert.True(read.Read(server.GetStream(), new TzQueryOutOfMemoryHandler()), read.exception?.ToString());
                return read;
            }
        }

        // Der Agent löscht eine Datenbank: der Server liest Datenbank und Schalter, seine Fehlermeldung kommt beim Agenten an.
        [Fact]
        public void DeleteDBRequestAndRefusalCrossTheWire()
        {
            var db = new DradeRen { Instance = @"127.0.0.1,1433", Database = "Obbenix_MUSTER", Login = "sa", SSPI = false };
            var agentData = new DeleteDBQueryData { unregisterDB = true };
            using (TzQuery request = agentData.ClientSend(db))
            using (TzQuery atServer = Cross(request))
            {
                Assert.Equal(TzCommand.CMD_SYSTEM_DB_DELETE, atServer.Cmd);
                var serverData = new DeleteDBQueryData();
                Assert.Equal(TzCommandError.None, serverData.ServerRead(atServer));
                Assert.Equal("Obbenix_MUSTER", serverData.db.Database);
                Assert.Equal(@"127.0.0.1,1433", serverData.db.Instance);
                Assert.True(serverData.unregisterDB);

                serverData.err = TzCommandError.SERVER_DB_NOT_EXIST;
                serverData.errMessage = "Datenbank fehlt";
                using (var answer = new TzQuery(null, atServer.Cmd))
                {
                    serverData.ServerSend(answer);
                    using (TzQuery atAgent = Cross(answer))
                    {
                        Assert.Equal(TzCommandError.SERVER_DB_NOT_EXIST, agentData.ClientRead(atAgent));
                        Assert.Equal("Datenbank fehlt", agentData.errMessage);
                    }
                }
            }
        }

        // Die Mandantenliste einer Datenbank kommt als Zeilen beim Agenten an; eine Anfrage ohne Daten weist der Server ab.
        [Fact]
        public void ClientListArrivesAndEmptyRequestIsRefused()
        {
            var serverData = new DBClientsQueryData();
            using (var empty = new TzQuery(null, TzCommand.CMD_SYSTEM_DB_CLIENTS))
                Assert.Equal(TzCommandError.InvalidParameters, serverData.ServerRead(empty));

            var agentData = new DBClientsQueryData();
            using (TzQuery request = agentData.ClientSend("DB1"))
            using (TzQuery atServer = Cross(request))
            {
                Assert.Equal(TzCommandError.None, serverData.ServerRead(atServer));
                Assert.Equal("DB1", serverData.dbID);
                var row = new TzDataRow(TzTable.Client);
                row[TzClientFilter.name].Value = "Muster AG";
                serverData.clients = new List<TzDataRow> { row };
                using (var answer = new TzQuery(null, atServer.Cmd))
                {
                    serverData.ServerSend(answer);
                    using (TzQuery atAgent = Cross(answer))
                    {
                        Assert.Equal(TzCommandError.None, agentData.ClientRead(atAgent));
                        Assert.Single(agentData.clients);
                        Assert.Equal("Muster AG", agentData.clients[0][TzClientFilter.name].StringTrimValue);
                    }
                }
            }
        }
    }
}
