/*
 * Runs every registered extractor on one file at once and returns the first invoice any of them
 * produces, in a ScanResult together with that file's log. Recognize creates the per-file logger
 * and the ScanContext shared by all extractors. ExtractInvoice races the extractors. Files listed
 * in context.TempFiles are deleted afterwards on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Adapters;
using TordaVo.DTO;
using TordaVo.Services;

namespace TordaVo
{
	/// <inheritdoc />
	public class ScanService : IScanService
	{
		private readonly IEnumerable<IExtractor> _extractors;

		public ScanService(IEnumerable<IExtractor> extractors)
		{
			_extractors = extractors ?? throw new ArgumentNullException(nameof(extractors));

			if (_extractors.Count() == 0)
				throw new ArgumentException("There are no extractors");
		}

		/// <inheritdoc />
		public async Task<ScanResult> Recognize(string filePath, CancellationToken cancellationToken)
		{
			IInvoice invoice = null;
			var logger = LoggerFactory.CreateLogger(filePath);
			var context = new ScanContext(logger, filePath);
			try
			{
				using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
				{
					logger.Info($"[ScanService] Recognize '{filePath}'");
					invoice = await ExtractInvoice(context, cts.Token);
				}
			}
			catch (OperationCanceledException)
			{
				logger.Info("[ScanService] Scaning cancelled");
			}
			catch (Exception ex)
			{
				logger.ErrorException("[ScanService] Exception while scaning file", ex);
			}
			finally
			{
				// Runs after success, cancellation or failure; the log is read and cleared only
				// afterwards, so deletion messages are in the result.
				await CheckDeleteTempFile(logger, context.TempFiles.ToArray());
			}
			var log = logger.Log;
			logger.Clear();
			return new ScanResult(filePath, invoice, log);
		}
		
		private async Task<IInvoice> ExtractInvoice(ScanContext context, CancellationToken cancellationToken)
		{
			var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
			var tasks = _extractors.Select(e => e.Extract(context, cts.Token)).ToArray();
			
			while (tasks.Length > 0)
			{
				// The first cancelled extractor ends the race with null; a faulted one is logged
				// and counts as finding nothing.
				var task = await Task.WhenAny(tasks);
				if(task.IsCanceled)
				{
					context.Logger.Info("[ScanService] Task cancelled");
					return null;
				}
				if (task.IsFaulted)
					context.Logger.ErrorException("[ScanService] Extractor failed", task.Exception);
				var invoice = task.IsFaulted ? null : task.Result;
				if (invoice != null)
				{
					context.Logger.Info("[ScanService] Invoice recognized cancelling other extractors");
					// Cancelling the linked source signals the remaining extractors, which are not
					// awaited.
					cts.Cancel();
					return invoice;
				}
				// Drops the finished task so WhenAny waits on the rest; when every extractor has
				// returned null, the loop ends.
				tasks = tasks.Where(t => !t.Equals(task)).ToArray();
			}

			context.Logger.Info("[ScanService] Nothing is recognized");
			return null;
		}

		private async Task CheckDeleteTempFile(ILogger logger, string[] tempFiles)
		{
			try
			{
				foreach (var imagePath in tempFiles)
				{
					logger.Info($"[ScanService] Delete generated image");
					// Up to three delete attempts per file, each failure followed by a 100 ms
					// pause; a missing file counts as deleted.
					for (int i = 0; i < 3 && !TryDeleteFile(logger, imagePath); i++)
					{
						logger.Info($"[ScanService] Deletion of image {imagePath} fails wait {100}ms");
						await Task.Delay(100);
					}
				}
			}
			catch (Exception ex)
			{
				logger.ErrorException("[ScanService] CheckDeleteTempFile Exception", ex);
			}
		}
		
		private bool TryDeleteFile(ILogger logger, string imageName)
		{
			try
			{
				if (!System.IO.File.Exists(imageName))
					return true;
				System.IO.File.Delete(imageName);
				return true;
			}
			catch (Exception ex)
			{
				logger.ErrorException("[ScanService] File was not deleted " + imageName, ex);
				return false;
			}
		}
	}
}
