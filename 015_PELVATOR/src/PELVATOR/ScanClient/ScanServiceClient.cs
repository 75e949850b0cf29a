/*
 * Runs OCR on files and reports each result as an OCREventArg event. On Linux it works through a
 * service object created in this process with this client as callback; elsewhere it reaches a scan
 * service over a WCF named-pipe duplex channel. ScanFiles connects, marks each argument
 * Recognizing, stores it by FileName and sends the names. OnScan claims an entry, deserializes a
 * payslip or QR bill invoice, deletes the temporary file and raises ScanCompleted. Cancel and
 * Dispose report the entries still left as Cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.ServiceModel;
using BelviTor;
using IxtaVik;
using PelriDor;
using System.Threading;
using System.Diagnostics;
using System.Security.Principal;
using PelvaTor;

namespace PelvaTor
{
    /// <summary>
    /// Callbacks may arrive on several threads at once, so pending arguments sit in a
    /// ConcurrentDictionary and each is claimed once with TryRemove.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ScanServiceClient : IScanServiceCallback, IDisposable
    {
        public event System.Action<OCREventArg> ScanCompleted;
        public event System.Action ScanFilesCompleted;

        /// <summary>
        /// Keyed by FileName and compared case-insensitively, so the name the service returns
        /// matches whatever its letter case.
        /// </summary>
        private ConcurrentDictionary<string, OCREventArg> _dictArgs = new ConcurrentDictionary<string, OCREventArg>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Empty until this client starts the service process. After that it suffixes the pipe
        /// address and names the readiness handle.
        /// </summary>
        private string _scanId            = string.Empty;
        private ScanServiceContractClient _service;
        // unter Linux (Mono) gibt es keinen net.pipe-Duplex-Kanal: die Erkennung läuft im Prozess des Clients
        private IScanServiceContract _localService;
        private bool _isDisposed = false;

        public void Cancel()
        {
            // With a local service the Faulted check is skipped. Each pending argument is reported
            // once as Cancelled, then ScanFilesCompleted is raised.
            if (_dictArgs.Count > 0 && (_localService != null || _service.State != CommunicationState.Faulted))
            {
                if (_localService != null) _localService.Cancel(null); else _service?.Cancel();
                foreach(var key in _dictArgs.Keys)
                {
                    if (!_dictArgs.TryRemove(key, out var arg))
                        continue;
                    arg.State = OCRState.Cancelled;
                    ScanCompleted?.Invoke(arg);
                }
                OnScanFiles();
            }
        }

        public void ScanFiles(OCREventArg[] args)
        {
            CheckServiceClient();
            List<string> paths = new List<string>();
            foreach (var arg in args)
            {
                arg.State = OCRState.Recognizing;
                // A name that is already pending keeps its earlier argument but is still sent
                // again.
                _dictArgs.TryAdd(arg.FileName, arg);
                paths.Add(arg.FileName);
            }      
            (_localService ?? _service).ScanFiles(paths.ToArray());
        }

        // IScanServiceCallback

        public bool OnFileCopyRequest(string filePath, string copyPath)
        {
            // Copies only files that are pending here. File.Copy does not overwrite, so an
            // existing copyPath leads to a logged false reply.
            if (!_dictArgs.ContainsKey(filePath))
                return false;

            try
            {
                System.IO.File.Copy(filePath, copyPath);
                return true;
            }
            catch (Exception ex)
            {
                TzClient.LogMessage("ScanServiceClient.OnFileCopyRequest", $"filePath: '{filePath}' copyPath: '{copyPath}' Exception: '{ex.Message}'");
                TzClient.LogException("ScanServiceClient.OnFileCopyRequest", ex);
                return false;
            }
        }

        public void OnScan(string filePath, string invoiceData, string invoiceType, string logMessage)
        {
            OCREventArg arg = null;
            try
            {
                // Unknown or already cancelled names return here, and the finally block then
                // raises nothing because arg is null.
                if (!_dictArgs.TryRemove(filePath, out arg))
                    return;

                arg.Invoice = null;
                if (TzTypesSettings.isDebugMode) arg.InfoMessage = logMessage;
                // A null result means Cancelled. A result whose type doesn't parse, or is neither
                // Payslip nor QrBill, stays Recognized with a null Invoice.
                arg.State = invoiceData == null ? OCRState.Cancelled : OCRState.Recognized;
                if (invoiceData == null && TzTypesSettings.isDebugMode) arg.ErrorMessage = logMessage;

                if (Enum.TryParse<TordaVo.DTO.InvoiceType>(invoiceType, out var type))
                {
                    if (type == TordaVo.DTO.InvoiceType.Payslip)
                        arg.Invoice = InvoiceHelper.CreateScanInvoice<ScanPayslipInvoice>(invoiceData);

                    else if (type == TordaVo.DTO.InvoiceType.QrBill)
                        arg.Invoice = InvoiceHelper.CreateScanInvoice<ScanQrBillInvoice>(invoiceData);
                }
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("ScanServiceCallback.OnScan", ex);
                if (arg != null)
                {
                    arg.ErrorMessage = ex.Message;
                    arg.State = OCRState.Cancelled;
                }
            }
            finally
            {
                // Runs after success, failure or rejection of a claimed entry, so the temp file is
                // removed before listeners see the final state.
                if (arg != null)
                {
                    TzUtils.DeleteFile(arg.TempFileName, false);
                    ScanCompleted?.Invoke(arg);
                }
            }
        }

        public void OnScanFiles()
        {
            ScanFilesCompleted?.Invoke();
        }

        public void Dispose()
        {
            if (_isDisposed)
                return;

            // Cancelling first makes sure every pending scan is reported before the proxy goes.
            this.Cancel();

            try
            {
                if (_service != null)
                {
                    bool isServiceDisposed = false;
                    _service.Dispose(ref isServiceDisposed);
                }
                // If releasing the proxy throws, this stays false and a later Dispose repeats the
                // work.
                _isDisposed = true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("ScanServiceCallback.DoneService", ex);
            }
        }

        private void CheckServiceClient()
        {
            // On Linux the local service is created once, in a BelviTor folder under the temp
            // directory. From then on no pipe or process is used.
            if (_localService == null && TzTypesSettings.IsLinux)
                _localService = BelviTor.ScanService.Create(System.IO.Path.Combine(TzTypesSettings.GetTempDirectory(), "BelviTor"), this);
            if (_localService != null)
                return;
            if (_service != null && _service.State == CommunicationState.Faulted)
            {
                bool isServiceDisposed = false;
                _service.Dispose(ref isServiceDisposed);
                _service = null;
            }
            // Tries the pipe once, and if that fails launches the service with a new scan id and
            // retries for up to 10 seconds. A success clears lastException through the out
            // argument, so only a final failure is thrown, and a null _service lets the next call
            // retry.
            if (_service == null)
            {
                Exception lastException;
                string errorMessage = null;
                _service = CreateServiceClient(openDelay: 0, exception: out lastException);
                if (_service == null )
                {
                    // TordaVo not exist - run TordaVo as process
                    try
                    {
                        TzClient.LogMessage("ScanServiceClient.CheckServiceClient", "Run Obbenix Scan as process");
                        _scanId = $"{Guid.NewGuid():N}";
                        Process process = new Process();
                        var info = process.StartInfo;
                        info.FileName = TzTypesSettings.TordaVoPath;
                        // The launched service gets the new scan id and this process's id.
                        info.Arguments = $"{_scanId} {Process.GetCurrentProcess().Id}";
                        if (!TzTypesSettings.isDebugMode)
                            info.WindowStyle = ProcessWindowStyle.Hidden;
                        
                        if (!process.Start())
                        {
                            TzClient.LogMessage("ScanServiceClient.CheckServiceClient", $"Run Obbenix Scan fault: {process.ExitCode}");
                        }
                    }
                    catch (Exception e)
                    {
                        errorMessage = e.Message;
                        TzClient.LogMessage("ScanServiceClient.CheckServiceClient", $"Run Obbenix Scan error: {errorMessage}");
                        lastException = e;
                    }
                    if (string.IsNullOrEmpty(errorMessage))
                        _service = CreateServiceClient(openDelay: 10, exception: out lastException);
                    else if (!String.IsNullOrEmpty(errorMessage))
                        lastException = new Exception(errorMessage);
                }

                if (lastException != null)
                    throw lastException;
            }
        }

        /// <summary>
        /// With openDelay 0 a failed open is logged and returns null on the next pass. With 10 the
        /// loop waits on the handle in 100 ms steps and retries failed opens. Once more than 10 s
        /// have passed it gives up and returns null, logging a TimeoutException if the handle was
        /// never signalled.
        /// </summary>
        private ScanServiceContractClient CreateServiceClient(int openDelay, out Exception exception)
        {
            exception = null;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            binding.ReceiveTimeout = TimeSpan.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            
            var tordaVoMutex = BelviTor.ScanServiceHelper.GetTordaVoMutex(_scanId);
            // Manual reset means that once set, the handle stays signalled, so each later WaitOne
            // succeeds immediately.
            var manualResetMutex = new EventWaitHandle(false, EventResetMode.ManualReset, tordaVoMutex);
            while (true)
            {
                try
                {
                    if (_isDisposed)
                        return null;

                    if (exception != null)
                    {
                        if (stopwatch.Elapsed.TotalSeconds > openDelay)
                        {
                            TzClient.LogException("ScanServiceClient.CreateServiceClient", exception);
                            return null;
                        }
                    }

                    if (openDelay > 0)
                    {
                        if (!manualResetMutex.WaitOne(100))
                        {
                            if (stopwatch.Elapsed.TotalSeconds > openDelay)
                                exception = new TimeoutException("Scan service did not signal readiness.");
                            continue;
                        }
                    }

                    // Callbacks go to this object; the address ends in /scanId only after this
                    // client launched the process.
                    var service = new ScanServiceContractClient(new InstanceContext(this), binding, new EndpointAddress(new Uri($"net.pipe://localhost/BelviTor" + (string.IsNullOrEmpty(_scanId) ? "" : $"/{_scanId}"))));
                    service.Open();

                    if (service.State != System.ServiceModel.CommunicationState.Opened)
                        throw new Exception($"Proxy state: {service.State.ToString() ?? "null"}");

                    exception = null;
                    return service;
                }
                catch (Exception e)
                {
                    // ignored
                    exception = e;
                    continue;
                }
            }
        }
    }
}
