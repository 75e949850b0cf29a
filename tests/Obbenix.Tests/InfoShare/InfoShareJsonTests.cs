using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Com.Priterel.InfoShareService.Json;
using Xunit;

namespace Obbenix.Tests.InfoShare
{
    public class InfoShareJsonTests
    {
        [Fact]
        public async Task LogonPostsTheParametersAndReadsTheConnection()
        {
            using (var server = new OneAnswerServer(200, "{\"LogonResult\":{\"ConnectionId\":\"c-42\",\"ConnectionTimeoutSeconds\":600}}"))
            {
                var result = await Task.Run(() => new AuthenticationServiceInf(server.Url).Logon(null, "anna", "aGFzaA==", null, 0));

                Assert.Equal("c-42", result.ConnectionId);
                Assert.Equal(600, result.ConnectionTimeoutSeconds);
                Assert.Equal("POST /Authentication/Logon", server.Request);
                Assert.Equal("{\"userName\":\"anna\",\"passwordHashed\":\"aGFzaA==\",\"timeZoneOffsetMinutes\":0}", server.Body);
            }
        }

        [Fact]
        public async Task ServerFaultBecomesServiceException()
        {
            using (var server = new OneAnswerServer(500, "{\"Message\":\"Benutzer unbekannt\",\"ErrorNumber\":17}"))
            {
                var ex = await Assert.ThrowsAsync<ServiceException>(() => Task.Run(() => new AuthenticationServiceInf(server.Url).Logon(null, "anna", "x", null, 0)));

                Assert.Equal("Benutzer unbekannt", ex.Message);
                Assert.Equal(17, ex.ErrorNumber);
            }
        }

        [Fact]
        public void ContractParameterGoesIntoTheUrlAsItsJson()
        {
            var parameter = new MethodParameter(null);
            parameter.AddParameter("connectionId", "c-42");
            parameter.AddParameter("keyValue", new KeyValueContract { Key = "Jahr", Value = "2024" });

            Assert.Equal("?connectionId=c-42&keyValue=" + Uri.EscapeDataString("{\"Key\":\"Jahr\",\"Value\":\"2024\"}"), parameter.GetURLInput());
        }

        /// <summary>Beantwortet eine Anfrage auf 127.0.0.1 und merkt sich Methode, Pfad und Inhalt.</summary>
        private sealed class OneAnswerServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public string Url { get; }
            public string Request { get; private set; }
            public string Body { get; private set; }

            public OneAnswerServer(int status, string answer)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                _listener.Prefixes.Add(Url);
                _listener.Start();
                _listener.GetContextAsync().ContinueWith(t =>
                {
                    var context = t.Result;
                    Request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                    Body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                });
            }

            public void Dispose()
            {
                _listener.Close();
            }
        }
    }
}
