using System.Threading;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Obbenix.Core.Server.Infrastructure;
using Xunit;

namespace Obbenix.Tests.Core
{
    // Nachricht des Clients als Typname und JSON, wie sie JalraRex.Action.Mediator an den MessageProxy gibt
    public class MessageProxyTests
    {
        [Fact]
        public void Json_message_goes_to_its_handler_and_the_answer_comes_back_as_json()
        {
            var proxy = CoreServices.CreateProvider(new TestData().Register).GetRequiredService<IMessageProxy>();
            var message = "{ \"AccountCode\": \"1020\", \"FileName\": \"auszug.csv\", \"FileData\": \"" +
                System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Datum;Buchungstext;Betrag\r\n05.03.2024;Miete;-100.00\r\n")) + "\" }";

            var answer = JObject.Parse(proxy.Send("Obbenix.Core.Messages.Accounting.Synchronization.ParseQuery", message, CancellationToken.None).GetAwaiter().GetResult());

            Assert.Equal(100m, (decimal)answer["Postings"][0]["Amount"]);
            Assert.Equal("Miete", (string)answer["Postings"][0]["Text"]);
        }
    }
}
