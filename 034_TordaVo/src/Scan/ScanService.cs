using System;
using System.Collections.Concurrent;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Converters;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.Extractors;
using TordaVo.Parsers;
using TordaVo.Readers;

namespace BelviTor
{
    /// <summary>
    /// Dienst des Scan-Hosts (TordaVo.exe): lässt sich die Dateien vom Client kopieren,
    /// erkennt sie mit dem TordaVo-ScanService und meldet jedes Ergebnis über OnScan, am Ende OnScanFiles.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ScanService : IScanServiceContract
    {
        private readonly IScanService _scanService;
        private readonly string _tempDir;
        private readonly IScanServiceCallback _callback;
        private readonly ObbenixObjectSerializer _serializer = new ObbenixObjectSerializer();
        private readonly ConcurrentDictionary<string, CancellationTokenSource> _scans = new ConcurrentDictionary<string, CancellationTokenSource>(StringComparer.OrdinalIgnoreCase);

        /// <param name="callback">Ohne WCF (im Prozess des Clients): der Client selbst; sonst der Callback-Kanal des Aufrufs</param>
        public ScanService(IScanService scanService, string tempDir, IScanServiceCallback callback = null)
        {
            _callback = callback;
            _scanService = scanService ?? throw new ArgumentNullException(nameof(scanService));
            _tempDir = tempDir;
            Directory.CreateDirectory(_tempDir);
        }

        /// <summary>
        /// Die Erkennung, wie TordaVo.exe sie betreibt. Unter Mono gibt es keinen net.pipe-Duplex-Kanal (und über net.tcp
        /// gehen die Antworten der Callbacks verloren): dort erzeugt der Client sie so in seinem Prozess, mit sich als Callback.
        /// </summary>
        public static ScanService Create(string tempDir, IScanServiceCallback callback = null)
        {
            return new ScanService(new TordaVo.Core.ScanService(
                new PdfToImageFileConverter(),
                new IExtractor[] { new QrBillExtractor(new QrBillParser()), new PayslipExtractor(new PayslipParser()) },
                new BitmapReader()), tempDir, callback);
        }

        public void ScanFiles(string[] filePaths)
        {
            var callback = _callback ?? OperationContext.Current.GetCallbackChannel<IScanServiceCallback>();
            foreach (var filePath in filePaths)
            {
                _scans[filePath] = new CancellationTokenSource();
            }
            Task.Run(async () =>
            {
                foreach (var filePath in filePaths)
                {
                    await ScanFile(callback, filePath);
                }
                callback.OnScanFiles();
            });
        }

        /// <summary>
        /// Bricht die Erkennung einer Datei ab, ohne Dateinamen alle
        /// </summary>
        public void Cancel(string fileName)
        {
            foreach (var scan in _scans)
            {
                if (string.IsNullOrEmpty(fileName) || string.Equals(scan.Key, fileName, StringComparison.OrdinalIgnoreCase))
                    scan.Value.Cancel();
            }
        }

        private async Task ScanFile(IScanServiceCallback callback, string filePath)
        {
            string invoiceData = null;
            string invoiceType = null;
            string logMessage;
            string copyPath = Path.Combine(_tempDir, Guid.NewGuid().ToString("N") + Path.GetExtension(filePath));
            var cts = _scans.GetOrAdd(filePath, _ => new CancellationTokenSource());
            try
            {
                if (cts.IsCancellationRequested)
                {
                    logMessage = "SCAN_CANCELLED";
                }
                else if (!callback.OnFileCopyRequest(filePath, copyPath))
                {
                    logMessage = "FILE_NOT_FOUND";
                }
                else
                {
                    var result = await _scanService.Recognize(copyPath, null, cts.Token);
                    if (result.Invoice != null && !cts.IsCancellationRequested)
                    {
                        invoiceData = _serializer.Serialize(result.Invoice);
                        invoiceType = result.Invoice.InvoiceType.ToString();
                    }
                    logMessage = result.Log;
                }
            }
            catch (Exception ex)
            {
                logMessage = ex.Message;
            }
            finally
            {
                _scans.TryRemove(filePath, out _);
                if (File.Exists(copyPath))
                    File.Delete(copyPath);
            }
            callback.OnScan(filePath, invoiceData, invoiceType, logMessage);
        }
    }
}
