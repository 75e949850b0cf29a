using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using BelviTor;

namespace TordaVo
{
    /// <summary>
    /// TordaVo.exe &lt;scanId&gt; [PID des Clients]: der Scan-Host, den der Client startet.
    /// Meldet die Bereitschaft über das Wait-Handle TordaVoMutex_&lt;scanId&gt; und läuft, bis der Client endet (ohne PID: bis Enter).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string scanId = args.Length > 0 ? args[0] : string.Empty;
            var service = BelviTor.ScanService.Create(Path.Combine(Path.GetTempPath(), "TordaVo"));

            using (var host = new ServiceHost(service))
            {
                var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport) { ReceiveTimeout = TimeSpan.MaxValue, MaxReceivedMessageSize = int.MaxValue };
                var address = new Uri("net.pipe://localhost/BelviTor" + (string.IsNullOrEmpty(scanId) ? "" : "/" + scanId));
                host.AddServiceEndpoint(typeof(IScanServiceContract), binding, address);
                host.Open();
                Logger.LogInfo("TordaVo: {0}", address);

                using (var ready = new EventWaitHandle(false, EventResetMode.ManualReset, ScanServiceHelper.GetTordaVoMutex(scanId)))
                {
                    ready.Set();
                    if (args.Length > 1)
                    {
                        // Mono kehrt bei WaitForExit eines fremden Prozesses sofort zurück: HasExited abfragen
                        Process client = Process.GetProcessById(int.Parse(args[1]));
                        while (!client.HasExited)
                            Thread.Sleep(500);
                    }
                    else
                        Console.ReadLine();
                }
            }
        }
    }
}
