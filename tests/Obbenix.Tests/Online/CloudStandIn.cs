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
        private readonly StandInProcess _process;

        public Uri Url { get; }

        public CloudStandIn()
        {
            string data = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../tests/Obbenix.Tests/Online/Data"));
            _process = new StandInProcess("stubs/MelroVikCloud/bin/Debug/MelroVikCloud.exe", $"--data \"{data}\"");
            Url = new Uri($"http://127.0.0.1:{_process.Port}/");
        }

        /// <summary>Die Dienste so, wie ServiceLocator.InitializeMelroVik sie für eine Lizenz baut.</summary>
        public ObbenixServiceBuilder CreateBuilder(string licenseId = "LIC-4711", string installCode = "INST-0815")
        {
            return new ObbenixServiceBuilderFactory(new License(licenseId, installCode), Url, Url).CreateBuilder();
        }

        public void Dispose()
        {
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
