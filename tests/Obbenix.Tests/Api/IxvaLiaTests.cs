using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using DradaVel;
using Obbenix.Tests.Server;
using Xunit;

namespace Obbenix.Tests.Api
{
    /// <summary>
    /// Startet den REST-Server IxvaLia (build/programs/IxvaLia) mit HTTP und HOSTWEBAPP auf einem freien Port von
    /// 127.0.0.1, mit eigenem Anwendungsordner (XDG_CONFIG_HOME) und einer Web-App aus einer index.html; beendet ihn danach.
    /// </summary>
    public sealed class IxvaLiaServer : IDisposable
    {
        private readonly Process _process;
        private readonly string _home;

        public Uri Url { get; }
        public int ProcessId => _process.Id;
        public const string IndexHtml = "<html><body>Obbenix Web</body></html>";

        public IxvaLiaServer() : this(1)
        {
        }

        /// <summary>IxvaLia gegen den Anwendungsserver auf 127.0.0.1:serverPort</summary>
        internal IxvaLiaServer(int serverPort)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _home = Path.Combine(Path.GetTempPath(), "ixvalia-" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(_home, "Obbenix", "WebApp", "app");
            Directory.CreateDirectory(app);
            File.WriteAllText(Path.Combine(app, "index.html"), IndexHtml);

            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            string exe = Path.Combine(root, "build/programs/IxvaLia/bin/Debug/IxvaLia.exe");
            bool mono = Type.GetType("Mono.Runtime") != null;
            string args = $"HTTP HOSTWEBAPP ADDRESS=127.0.0.1 PORT={port} SERVERIP=127.0.0.1 SERVERPORT={serverPort}";
            var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? $"\"{exe}\" " : "") + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = _home;
            _process = Process.Start(psi);

            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains("Server starts at"))
            {
            }
            if (line == null)
            {
                Dispose();
                throw new InvalidOperationException("IxvaLia did not start");
            }
            Task.Run(() => _process.StandardOutput.ReadToEnd());
            Task.Run(() => _process.StandardError.ReadToEnd());
            Url = new Uri($"http://127.0.0.1:{port}/");
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
            try { Directory.Delete(_home, true); } catch (IOException) { }
        }
    }

    public class IxvaLiaTests : IClassFixture<IxvaLiaServer>
    {
        private readonly IxvaLiaServer server;

        public IxvaLiaTests(IxvaLiaServer server)
        {
            this.server = server;
        }

        [Fact]
        public async Task UnknownPathOfWebApp_AnsweredWithItsIndexPage_ApiPathNot()
        {
            using (var http = new HttpClient { BaseAddress = server.Url })
            {
                var page = await http.GetAsync("app/reports/2024");
                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                Assert.Equal(IxvaLiaServer.IndexHtml, await page.Content.ReadAsStringAsync());

                var api = await http.GetAsync("api/v1/unknown");
                Assert.Equal(HttpStatusCode.NotFound, api.StatusCode);
            }
        }

        [Fact]
        public void ControlPipe_ReportsTheServerAsHosted()
        {
            using (var pipe = new NamedPipeClientStream(".", "ObbenixPipe" + server.ProcessId, PipeDirection.InOut))
            {
                pipe.Connect(5000);
                var writer = new StreamWriter(pipe);
                writer.WriteLine(global::IxtaVik.Msg.MSG_GETSTATUS_RQ.ToString());
                writer.Flush();
                Assert.Equal("OK", new StreamReader(pipe).ReadToEnd());
            }
        }
    }

    /// <summary>
    /// IxvaLia gegen einen im Test gestarteten TzServer: Anmeldung am Token-Endpunkt mit einer SAPI-Sitzung am Server,
    /// die Controller antworten nur mit dem Token.
    /// </summary>
    [Collection(TzServerCollection.Name)]
    public class IxvaLiaLoginTests
    {
        readonly TzServerFixture fixture;

        public IxvaLiaLoginTests(TzServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task ControllerAnswersOnlyWithTheTokenOfALogin()
        {
            int clientId, fiscalYearId;
            FixtureIds(out clientId, out fiscalYearId);

            using (var ixvalia = new IxvaLiaServer(fixture.Server.Port))
            using (var http = new HttpClient { BaseAddress = ixvalia.Url })
            {
                string defaults = $"api/v1/clients/{clientId}/fiscalYears/{fiscalYearId}/defaults";
                Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync(defaults)).StatusCode);

                var wrong = await http.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string> { { "grant_type", "password" }, { "username", "TopUser" }, { "password", "falsch" } }));
                Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
                Assert.Contains("invalid_grant", await wrong.Content.ReadAsStringAsync());

                // nach dem Fehlversuch sperrt der Server kurz
                string token = await Login(http);

                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var answer = await http.GetAsync(defaults);
                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                Assert.NotNull(JObject.Parse(await answer.Content.ReadAsStringAsync())["defSimpleCurrNum"]);

                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token + "x");
                Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync(defaults)).StatusCode);
            }
            // mit dem REST-Server endet seine Sitzung am Server (die Verbindung bricht ab)
            for (int i = 0; fixture.Server.CheckIsLogined("TopUser") && i < 100; i++)
                await Task.Delay(100);
            Assert.False(fixture.Server.CheckIsLogined("TopUser"));
        }

        [Fact]
        public async Task FiscalYearsOfTheClient_ComeFromTheServer()
        {
            int clientId, fiscalYearId;
            FixtureIds(out clientId, out fiscalYearId);

            using (var ixvalia = new IxvaLiaServer(fixture.Server.Port))
            using (var http = new HttpClient { BaseAddress = ixvalia.Url })
            {
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await Login(http));
                // die Kontobereiche sperren die Liste der Kontenpläne (DataRowList.SyncRoot): der REST-Server bleibt
                // dabei am Leben, was immer der Server dazu antwortet
                await http.GetAsync($"api/v1/clients/{clientId}/accountareas");
                var answer = await http.GetAsync($"api/v1/clients/{clientId}/fiscalyears");
                string body = await answer.Content.ReadAsStringAsync();
                Assert.True(answer.StatusCode == HttpStatusCode.OK, body);
                var year = Assert.Single(JArray.Parse(body), y => (int)y["id"] == fiscalYearId);
                Assert.Equal(TzServerFixture.FiscalYearName, (string)year["name"]);
            }
        }

        /// <summary>Mandant und Geschäftsjahr der Fixture über die SAPI (ihre IDs stehen im Pfad)</summary>
        void FixtureIds(out int clientId, out int fiscalYearId)
        {
            fiscalYearId = -1;
            using (var sapi = new ManagerNoGUI())
            {
                IManager manager = sapi;
                manager.UseSSL = false; // die Client-Einstellungen merken sich UseSSL eines früheren TLS-Tests
                string msg;
                Assert.True(manager.Login("127.0.0.1:" + fixture.Server.Port, "TopUser", string.Empty, out msg), msg);
                IClient client = null;
                foreach (IClient c in manager.Clients)
                    if (c.Name == TzServerFixture.ClientName) client = c;
                clientId = client.ID;
                foreach (IFiscalYear f in client.FiscalYears)
                    fiscalYearId = f.ID;
                manager.Logout();
            }
        }

        /// <summary>Anmeldung am Token-Endpunkt; wiederholt, solange der Server nach einem Fehlversuch sperrt</summary>
        internal static async Task<string> Login(HttpClient http)
        {
            string token = null;
            for (int i = 0; token == null && i < 50; i++)
            {
                var login = await http.PostAsync("token", new FormUrlEncodedContent(new Dictionary<string, string> { { "grant_type", "password" }, { "username", "TopUser" }, { "password", "" } }));
                string body = await login.Content.ReadAsStringAsync();
                if (login.StatusCode == HttpStatusCode.OK)
                    token = (string)JObject.Parse(body)["access_token"];
                else
                    await Task.Delay(100);
            }
            Assert.NotNull(token);
            return token;
        }
    }
}
