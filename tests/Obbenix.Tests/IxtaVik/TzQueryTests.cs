using System.Data;
using System.Threading.Tasks;
using global::IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzQueryTests
    {
        // Eine registrierte Anfrage bekommt die Antwort mit derselben Kennung: Ergebnis und Daten, nicht die Daten der Anfrage.
        [Fact]
        public void AnswerReachesTheRegisteredQuery()
        {
            var items = new TzQueryItems();
            var send = new TzQuery(this, TzCommand.CMD_ERROR);
            send.DS.Tables.Add("Request");
            TzQueryItem item = items.Register(send);

            var answer = new TzQuery(TzCommand.CMD_ERROR) { CmdGUID = send.CmdGUID, Result = TzCommandError.OK };
            answer.DS.Tables.Add("Client").Columns.Add("name");
            answer.DS.Tables["Client"].Rows.Add("Muster AG");
            items.OnResult(answer);

            Assert.True(item.WaitResult(0));
            Assert.Equal(TzCommandError.OK, item.ReadQuery.Result);
            Assert.Equal("Muster AG", item.ReadQuery.DS.Tables["Client"].Rows[0]["name"]);
            Assert.False(item.ReadQuery.DS.Tables.Contains("Request"));
            Assert.Same(this, item.ReadQuery.Sender);
            Assert.False(items.IsProcessing);
        }

        // Der Leser kopiert die gelesene Anfrage unter ihrer Sperre für die nächste Antwort (024 TzBaseClientManager.ResetData),
        // während der Handler eine Systemmeldung nach der Verarbeitung freigibt: die Freigabe wartet auf die Sperre. Ohne das brach
        // die Kopie ab ("Collection was modified"), der Leser trennte die Verbindung, die wartende Anfrage kam als ABORT zurück.
        [Fact]
        public void DisposeWaitsWhileTheReaderCopiesTheQuery()
        {
            var read = new TzQuery(TzCommand.CMD_SYSTEM_MESSAGE) { QueryType = TzQueryType.System };
            read.DS.Tables.Add("Message").Columns.Add("msg");
            read.DS.Tables["Message"].Rows.Add("Database size");
            Task dispose;
            lock (read.SyncRoot)
            {
                dispose = Task.Run(() => read.Dispose());
                Assert.False(dispose.Wait(300));
                var next = new TzQuery(read);
                Assert.Equal("Database size", next.DS.Tables["Message"].Rows[0]["msg"]);
            }
            Assert.True(dispose.Wait(5000));
            Assert.True(read.IsDisposed);
        }
    }
}
