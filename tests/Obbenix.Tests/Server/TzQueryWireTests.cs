using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.Server
{
    /// <summary>Ein Listener auf 127.0.0.1 für alle Tests der Klasse; jeder Test holt sich ein eigenes Socket-Paar.</summary>
    public sealed class LoopbackListener : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public LoopbackListener()
        {
            listener.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Connect(out TcpClient client, out TcpClient server)
        {
            client = new TcpClient();
            var accept = listener.AcceptTcpClientAsync();
            client.Connect(IPAddress.Loopback, Port);
            server = accept.Result;
        }

        public void Dispose() => listener.Stop();
    }

    /// <summary>Leitungsformat von TzQuery (Kopf, DataSet, Anhänge) über einen Socket.</summary>
    public class TzQueryWireTests : IClassFixture<LoopbackListener>
    {
        readonly LoopbackListener listener;

        public TzQueryWireTests(LoopbackListener listener)
        {
            this.listener = listener;
        }

        static DataSet CreateDS()
        {
            var ds = new DataSet("DS");
            var t = ds.Tables.Add("Account");
            t.Columns.Add("accountID", typeof(int));
            t.Columns.Add("name", typeof(string));
            t.Columns.Add("amount", typeof(decimal));
            t.Columns.Add("accountGUID", typeof(Guid));
            t.Rows.Add(1020, "Bank ZKB", 1234.55m, new Guid("8e7c1ab0-35b1-4c3a-9d43-2f7f0d7a1111"));
            t.Rows.Add(2000, "Kreditoren", -17.05m, DBNull.Value);
            return ds;
        }

        [Theory]
        [InlineData(false, true, true)]
        [InlineData(true, true, true)]
        [InlineData(true, false, false)]
        public void QueryWithDataSetAndAttachmentCrossesTheSocket(bool compression, bool xml, bool memory)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "%PDF-1.4 Beleg 4711");
            listener.Connect(out TcpClient client, out TcpClient server);
            using (client)
            using (server)
            using (var send = new TzQuery(null, TzCommand.CMD_ERROR) { DS = CreateDS(), UseCompression = compression, UseXML = xml, UseMemory = memory })
            using (var read = new TzQuery())
            {
                send.Result = TzCommandError.ABORT;
                send.QueryType = TzQueryType.System;
                send.Attachments.Add(new TzQueryAttachment("beleg.pdf", file));

                Assert.True(send.Send(client.GetStream(), new TzQueryOutOfMemoryHandler()), send.exception?.ToString());
                Assert.Equal(TzQueryStateEnum.OK, send.state);

                NetworkStream stream = server.GetStream();
                Assert.True(read.WaitData(stream, new ManualResetEvent(false)));
                Assert.True(read.Read(stream, new TzQueryOutOfMemoryHandler()), read.exception?.ToString());

                Assert.Equal(TzQueryStateEnum.OK, read.state);
                Assert.Equal(send.CmdGUID, read.CmdGUID);
                Assert.Equal(TzCommand.CMD_ERROR, read.Cmd);
                Assert.Equal(TzCommandError.ABORT, read.Result);
                Assert.Equal(TzQueryType.System, read.QueryType);
                Assert.Equal(compression, read.UseCompression);
                Assert.False(read.Empty);
                DataTable t = read.DS.Tables["Account"];
                Assert.Equal(2, t.Rows.Count);
                Assert.Equal("Bank ZKB", t.Rows[0]["name"]);
                Assert.Equal(1234.55m, t.Rows[0]["amount"]);
                Assert.Equal(typeof(Guid), t.Columns["accountGUID"].DataType);
                Assert.True(t.Rows[1].IsNull("accountGUID"));
                Assert.Equal(1, read.Attachments.Count);
                Assert.Equal("%PDF-1.4 Beleg 4711", File.ReadAllText(read.Attachments["beleg.pdf"].filePath));
            }
            File.Delete(file);
        }

        [Fact]
        public void CopyOfAnAnswerLeavesOutTheAttachmentTheReceiverTookAway()
        {
            // 024 PrintReport verschiebt die Datei des Berichts an ihr Ziel; die nächste Anfrage des Clients ist eine Kopie der Antwort
            string file = Path.GetTempFileName();
            string target = file + ".xml";
            using (var answer = new TzQuery(null, TzCommand.CMD_REPORT_EXPORT_FILE))
            {
                answer.Attachments.Add(new TzQueryAttachment("report", file));
                File.Move(answer.Attachments["report"].filePath, target);
                using (var next = new TzQuery(answer))
                    Assert.Equal(0, next.Attachments.Count);
            }
            File.Delete(target);
        }

        [Fact]
        public void EmptyAnswerSendsOnlyTheHeaderAndKeepsADataSet()
        {
            listener.Connect(out TcpClient client, out TcpClient server);
            using (client)
            using (server)
            using (var answer = new TzQuery(null, TzCommand.CMD_ERROR) { DS = CreateDS() })
            using (var read = new TzQuery())
            {
                answer.Empty = true;
                answer.Result = TzCommandError.FAULT;
                Assert.NotNull(answer.DS);
                Assert.True(answer.Send(server.GetStream(), null));

                Assert.True(read.Read(client.GetStream(), null));
                Assert.Equal(TzCommandError.FAULT, read.Result);
                Assert.True(read.Empty);
                Assert.NotNull(read.DS);
                Assert.Equal(0, read.DS.Tables.Count);
            }
        }

        [Fact]
        public void DamagedHeaderIsRefused()
        {
            var wire = new MemoryStream();
            using (var send = new TzQuery(null, TzCommand.CMD_ERROR) { DS = CreateDS() })
                Assert.True(send.Send(wire, null));
            byte[] bytes = wire.ToArray();
            bytes[21] ^= 0x40; // Befehl verfälscht, Prüfsumme passt nicht mehr

            using (var read = new TzQuery())
            {
                Assert.False(read.Read(new MemoryStream(bytes), null));
                Assert.Equal(TzQueryStateEnum.WRONG_HEADER, read.state);
                Assert.IsType<TzQueryWrongHeaderException>(read.exception);
            }
        }

        [Fact]
        public void UnknownVersionIsRefused()
        {
            var wire = new MemoryStream();
            using (var send = new TzQuery(null, TzCommand.CMD_ERROR) { DS = CreateDS() })
                Assert.True(send.Send(wire, null));
            byte[] bytes = wire.ToArray();
            // Version 3 mit passender Prüfsumme
            bytes[29] = 3;
            short sum = 0;
            for (int i = 0; i < 30; i++) sum += bytes[i];
            Buffer.BlockCopy(BitConverter.GetBytes(sum), 0, bytes, 30, 2);

            using (var read = new TzQuery())
            {
                Assert.False(read.Read(new MemoryStream(bytes), null));
                Assert.Equal(TzQueryStateEnum.WRONG_VERSION, read.state);
            }
        }

        [Fact]
        public void WaitDataReportsClosedPeerAndBreak()
        {
            listener.Connect(out TcpClient client, out TcpClient server);
            using (client)
            using (server)
            using (var read = new TzQuery())
            {
                var breakEvent = new ManualResetEvent(true);
                Assert.False(read.WaitData(server.GetStream(), breakEvent));
                Assert.Equal(TzQueryStateEnum.BREAK, read.state);

                client.Close();
                Assert.False(read.WaitData(server.GetStream(), new ManualResetEvent(false)));
                Assert.Equal(TzQueryStateEnum.NODATA, read.state);
                Assert.IsType<TzQueryConnectionClosedException>(read.exception);
            }
        }
    }
}
