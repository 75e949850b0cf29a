using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.Core.Helpers;
using TordaVo.Core.Services;
using TordaVo.DTO;
using TordaVo.Parsers;
using ZXing;

namespace TordaVo.Extractors
{
  /// <summary>
  /// Sucht auf den Seiten den QR-Code einer QR-Rechnung (ZXing.Net) und liest ihn mit dem QrBillParser
  /// </summary>
  public class QrBillExtractor : IExtractor
  {
    private readonly IQrBillParser _qrBillParser;

    public QrBillExtractor(IQrBillParser qrBillParser)
    {
      this._qrBillParser = qrBillParser ?? throw new ArgumentNullException(nameof(qrBillParser));
    }

    public Task<IInvoice> Extract(
      ILogger logger,
      IEnumerable<Bitmap> bitmaps,
      ScanContext context,
      CancellationToken cancellationToken)
    {
      if (context.ScanTarget != ScanTarget.QR)
      {
        logger.Info(string.Format("[QR] Ignored because different target {0}", context.ScanTarget));
        return Task.FromResult<IInvoice>(null);
      }
      return Task.Factory.StartNew<IInvoice>(() =>
      {
        try
        {
          logger.Info("[QR] Extract QR bill");
          BarcodeReader reader = new BarcodeReader { AutoRotate = true };
          reader.Options.TryHarder = true;
          reader.Options.PossibleFormats = new[] { BarcodeFormat.QR_CODE };
          foreach (Bitmap bitmap in bitmaps)
          {
            if (cancellationToken.IsCancellationRequested)
            {
              logger.Info("[QR] Operation cancelled");
              return null;
            }
            foreach (Result result in reader.DecodeMultiple(bitmap) ?? new Result[0])
            {
              if (!result.Text.StartsWith("SPC"))
                continue;
              logger.Info("[QR] Create Metadata out of QR code");
              try
              {
                return new QrBillInvoice(new QrBillMetadata(this._qrBillParser.Parse(result.Text, logger), result.Text));
              }
              catch (QrException ex)
              {
                logger.ErrorException("[QR] Invalid QR bill", ex);
              }
            }
          }
          logger.Info("[QR] No QR bill found");
          return null;
        }
        catch (Exception ex)
        {
          logger.ErrorException("[QR] Exception while trying to extract QR bill", ex);
          return null;
        }
      }, cancellationToken, TaskCreationOptions.LongRunning, LimitedConcurrencyLevelTaskScheduler.Default);
    }
  }
}
