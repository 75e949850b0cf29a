using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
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

        public IxvaLiaServer()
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
            string args = $"HTTP HOSTWEBAPP ADDRESS=127.0.0.1 PORT={port} SERVERIP=127.0.0.1 SERVERPORT=1";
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
}
