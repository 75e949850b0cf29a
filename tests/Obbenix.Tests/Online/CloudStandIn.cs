using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Obbenix.Core.Common.OnlineServices;
using Obbenix.Core.Common.OnlineServices.SystemInfo;

namespace Obbenix.Tests.Online
{
    /// <summary>
    /// Startet stubs/MelroVikCloud auf einem freien Port von 127.0.0.1 mit den Daten aus Online/Data und beendet ihn danach.
    /// </summary>
    public sealed class CloudStandIn : IDisposable
    {
        private readonly Process _process;

        public Uri Url { get; }

        public CloudStandIn()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            string exe = Path.Combine(root, "stubs/MelroVikCloud/bin/Debug/MelroVikCloud.exe");
            string data = Path.Combine(root, "tests/Obbenix.Tests/Online/Data");
            bool mono = Type.GetType("Mono.Runtime") != null;
            _process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? $"\"{exe}\" " : "") + $"--port {port} --data \"{data}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            string first = _process.StandardOutput.ReadLine();
            if (first == null || !first.Contains("listening"))
            {
                Dispose();
                throw new InvalidOperationException("MelroVikCloud did not start: " + first);
            }
            Task.Run(() => _process.StandardOutput.ReadToEnd());
            Task.Run(() => _process.StandardError.ReadToEnd());
            Url = new Uri($"http://127.0.0.1:{port}/");
        }

        /// <summary>Die Dienste so, wie ServiceLocator.InitializeMelroVik sie für eine Lizenz baut.</summary>
        public ObbenixServiceBuilder CreateBuilder(string licenseId = "LIC-4711", string installCode = "INST-0815")
        {
            return new ObbenixServiceBuilderFactory(new License(licenseId, installCode), Url, Url).CreateBuilder();
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.Dispose();
        }

        private sealed class License : ILicenseInfoProvider
        {
            public License(string licenseId, string installCode)
            {
                LicenseId = licenseId;
                InstallCode = installCode;
            }

            public string CompanyName => "Muster AG";
            public string InstallCode { get; }
            public string LicenseId { get; }
        }
    }
}
