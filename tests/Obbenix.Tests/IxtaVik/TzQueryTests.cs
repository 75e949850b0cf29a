using System.Data;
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
    }
}
