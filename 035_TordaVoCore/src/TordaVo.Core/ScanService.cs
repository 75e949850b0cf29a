/*
 * Finds an invoice in a PDF or image file by trying each scan option, each DPI in its ranges and
 * all registered extractors until one returns a result. Recognize expands the options, turning ALL
 * into a QR pass followed by a PAYSLIP pass. For each DPI it converts a PDF to an image through
 * EnsureImgExists and hands the bitmaps to ExtractInvoice, which runs every extractor concurrently
 * and keeps the first non-null invoice. Temporary files listed by each ScanContext are collected
 * along the way and deleted with retries after the scan, whether it succeeded, was cancelled or
 * failed. The per-file logger's entries are returned in the ScanResult and then cleared.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Core.Adapters;
using TordaVo.Core.Services;
using TordaVo.DTO;


namespace TordaVo.Core
{
    public class ScanService : IScanService
    {
        private readonly IPdfToImageFileConverter _pdfToImgConv;
        private readonly System.Collections.Generic.IEnumerable<IExtractor> _extractors;
        private readonly IBitmapReader _bitmapReader;

        /// <summary>
        /// Rejects null dependencies and an empty extractor sequence; Count() enumerates the
        /// sequence once here.
        /// </summary>
        public ScanService(IPdfToImageFileConverter pdfToImgConv, System.Collections.Generic.IEnumerable<IExtractor> extractors, IBitmapReader bitmapReader)
        {
            _pdfToImgConv = pdfToImgConv ?? throw new ArgumentNullException(nameof(pdfToImgConv));
            _extractors = extractors ?? throw new ArgumentNullException(nameof(extractors));
            _bitmapReader = bitmapReader ?? throw new ArgumentNullException(nameof(bitmapReader));

            if (_extractors.Count() == 0)
                throw new ArgumentException($"There are no extractors");
        }

        /// <summary>
        /// Cancellation and other exceptions inside the scan are logged rather than thrown, and the
        /// ScanResult then carries a null invoice.
        /// </summary>
        public async Task<ScanResult> Recognize(string filePath, ScanOptions[] options, CancellationToken cancellationToken)
        {
            IInvoice invoice = null;

            var logger = LoggerFactory.CreateLogger(filePath);
            var tempFiles = new System.Collections.Generic.List<string>();

            try
            {
                if (options == null || options.Length == 0)
                {
                    options = ScanOptions.CreateDefaultOptions();
                }
                // Every step below uses the linked token, so cancelling the caller's token stops
                // both conversion and extraction.
                using (var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
                {
                    // 2-bar-code-script, other
                    async Task<IInvoice> RecognizeInvoice(ScanOptions option)
                    {
                        // iterate all ranges for documents
                        foreach (var range in option.DPIs)
                        {
                            // Range bounds are inclusive and every integer DPI between them is
                            // tried, so a 200-300 range can mean up to 101 conversion and
                            // extraction passes.
                            for (var dpi = range.Minimum; dpi <= range.Maximum; dpi++)
                            {
                                var context = new ScanContext(dpi, option.IgnoreRedESPost, option.ScanTarget);

                                logger.Info($"[ScanService] Recognize '{filePath}', Target: {option.ScanTarget}, DPI: {dpi}");

                                // A PDF is converted again at each DPI, while any other file is
                                // passed through unchanged at every DPI.
                                var img = await EnsureImgExists(logger, filePath, context, cts.Token);

                                var inv = await ExtractInvoice(logger, img, context, cts.Token);
                                // Temp files are recorded only after extraction returns; an
                                // exception from conversion or extraction skips this line for that
                                // pass.
                                tempFiles.AddRange(context.TempFiles);

                                if (inv != null)
                                {
                                    return inv;
                                }
                            }
                        }
                        return null;
                    }

                    // add all targets as separate scan here, splitting when targeting all
                    options = options
                        .SelectMany(o => (o.ScanTarget == ScanTarget.ALL)
                            ? new[] { o.OfTarget(ScanTarget.QR), o.OfTarget(ScanTarget.PAYSLIP) }
                            : new[] { o })
                        .ToArray();

                    // Options run in order after the expansion above. The first invoice found
                    // stops the loop.
                    foreach (var option in options)
                    {
                        invoice = await RecognizeInvoice(option);
                        if (invoice != null)
                            break;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                logger.Info($"[ScanService] Scaning cancelled");
            }
            catch (Exception exc)
            {
                logger.ErrorException("[ScanService] Exception while scaning file", exc);
            }
            finally
            {
                // Runs even after cancellation or errors. No token is passed, so deletion retries
                // still happen after the caller cancels.
                await CheckDeleteTempFile(logger, tempFiles.ToArray());
            }

            // The log is read before Clear, so the returned result keeps this scan's entries.
            var log = logger.Log;
            logger.Clear();
            return new ScanResult(filePath, invoice, log);
        }

        /// <summary>
        /// Up to five attempts per file, with 500 ms after each failed attempt, so a file that
        /// stays locked costs about 2.5 s.
        /// </summary>
        const int DELETE_TRIES_COUNT = 5;
        const int DELETE_TRIES_DELAY_MS = 500;

        /// <summary>
        /// All extractors get the same bitmaps and a token linked to the caller's, and they run at
        /// once. Task.WhenAny hands back whichever finishes first.
        /// </summary>
        private async Task<IInvoice> ExtractInvoice(ILogger logger, string imagePath, ScanContext context, CancellationToken cancellationToken)
        {
            var cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var bitmaps = _bitmapReader.GetBitmaps(logger, imagePath);

            var tasks = _extractors.Select(e => e.Extract(logger, bitmaps, context, cts.Token)).ToArray();

            while (tasks.Length > 0)
            {
                var task = await Task.WhenAny(tasks);
                // One cancelled extractor ends the whole pass with null, even if others are still
                // running.
                if (task.IsCanceled)
                {
                    logger.Info("[ScanService] Task cancelled");
                    return null;
                }
                if (task.IsFaulted)
                    logger.ErrorException("[ScanService] Extractor failed", task.Exception);
                // A faulted extractor is logged and treated like one that found nothing.
                var invoice = task.IsFaulted ? null : task.Result;
                if (invoice != null)
                {
                    logger.Info("[ScanService] Invoice recognized cancelling other extractors");
                    cts.Cancel(); //cancel others
                    return invoice;
                }

                // Removes only the finished task by reference, so the loop runs at most once per
                // extractor.
                tasks = tasks.Where(t => !t.Equals(task)).ToArray();
            }

            logger.Info("[ScanService] Nothing is recognized");

            return null;
        }

        /// <summary>
        /// Failures on one file are retried through TryDeleteFile. An exception that escapes them
        /// stops work on the remaining files and is only logged.
        /// </summary>
        private async Task CheckDeleteTempFile(ILogger logger, string[] tempFiles)
        {
            try
            {
                foreach (var imagePath in tempFiles)
                {
                    logger.Info("[ScanService] Delete generated image");

                    for (int i = 0; i < DELETE_TRIES_COUNT; i++)
                    {
                        if (TryDeleteFile(logger, imagePath))
                            break;

                        logger.Info($"[ScanService] Deletion of image {imagePath} fails wait {DELETE_TRIES_DELAY_MS}ms");
                        await Task.Delay(DELETE_TRIES_DELAY_MS);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.ErrorException("[ScanService] CheckDeleteTempFile Exception", exc);
            }
        }

        /// <summary>
        /// Reports success when the file is already gone, so a missing path ends the retries at
        /// once.
        /// </summary>
        private bool TryDeleteFile(ILogger logger, string imageName)
        {
            try
            {
                if (File.Exists(imageName))
                    File.Delete(imageName);

                return true;
            }
            catch (Exception exc)
            {
                logger.ErrorException("[ScanService] File was not deleted " + imageName, exc);
                return false;
            }
        }

        private async Task<string> EnsureImgExists(ILogger logger, string filePath, ScanContext context, CancellationToken cancellationToken)
        {
            // The extension check ignores case, so ".PDF" is converted too; any other file is used
            // as the image directly.
            if (StringComparer.OrdinalIgnoreCase.Compare(Path.GetExtension(filePath), ".pdf") == 0)
            {
                logger.Info("[PDF2IMG] Convert to image.");
                var tmpFile = await _pdfToImgConv.Convert(logger, filePath, context, cancellationToken);
                // Throws OperationCanceledException if cancellation arrived during conversion,
                // which Recognize logs as a cancelled scan.
                cancellationToken.ThrowIfCancellationRequested();
                logger.Info($"[PDF2IMG] Converted to image '" + tmpFile + "'.");
                return tmpFile;
            }

            return filePath;
        }
    }
}
