/*
 * Runs Tesseract OCR over page bitmaps to find a payslip code line and turns the best hit into an
 * invoice. Extract checks the scan target, then on a background task calls Recognize, sorts the
 * candidates and parses the first one. Recognize tries each region of each bitmap under each
 * segmentation mode, then rereads the line boxes it found. It collects unique candidates from
 * PayslipFinder.GetTopPayslip and stops early at a check-valid one of 27 or more characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Tesseract;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.DTO;
using TordaVo.Core.Helpers;
using TordaVo.Core.Parsers;
using TordaVo.Core.Services;

namespace TordaVo.Extractors
{
  /// <summary>
  /// Shared OCR configuration read by Recognize: the language data folder, the language name and
  /// the character whitelist.
  /// </summary>
  internal static class OCRSettings
  {
    private static string tessdata = null;
    public static string[] Languages = new string[1]
    {
      "tpl"
    };
    /// <summary>
    /// Passed to Tesseract as tessedit_char_whitelist, so the recognized text holds only digits,
    /// '+' and '&gt;'.
    /// </summary>
    public static string WhiteList = "0123456789+>";

    public static string TessData
    {
      get
      {
        // Resolved once, on first read, to a Resources\tessdata folder beside the running
        // assembly, with a trailing slash. A value set earlier takes precedence, and setting null
        // makes the next read resolve it again.
        if (OCRSettings.tessdata == null)
        {
          OCRSettings.tessdata = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Resources\\tessdata") + "/";
        }
        return OCRSettings.tessdata;
      }
      set
      {
        OCRSettings.tessdata = value;
      }
    }
  }

  public class PayslipExtractor : IExtractor
  {
    /// <summary>
    /// Each region is read once per mode listed here, in this order.
    /// </summary>
    private static readonly PageSegMode[] _modes = new PageSegMode[2]
    {
      PageSegMode.SingleBlock,
      PageSegMode.SingleColumn
    };
    /// <summary>
    /// Regions in percent of width and height. The first covers 25–99% across and 90–99% down, the
    /// bottom strip. Null means the whole bitmap, and it is tried only after the strip.
    /// </summary>
    private static readonly PayslipExtractor.R[] _rects = new PayslipExtractor.R[2]
    {
      new PayslipExtractor.R(25, 90, 99, 99),
      null
    };
    private readonly IPayslipParser _payslipParser;

    public PayslipExtractor(IPayslipParser payslipParser)
    {
      if (payslipParser == null)
        throw new ArgumentNullException("payslipParser");
      this._payslipParser = payslipParser;
    }

    /// <summary>
    /// Returns a completed null task for targets other than QR and Payslip. Otherwise the work runs
    /// as a long-running task on LimitedConcurrencyLevelTaskScheduler.Default. Any exception inside
    /// becomes a null result, logged as a cancellation if the token was cancelled.
    /// </summary>
    public Task<IInvoice> Extract(
      ILogger logger,
      IEnumerable<Bitmap> bitmaps,
      ScanContext context,
      CancellationToken cancellationToken)
    {
      if (context.ScanTarget != ScanTarget.QR && context.ScanTarget != ScanTarget.Payslip)
      {
        logger.Info(string.Format("[Payslip] Ignored because different target {0}", context.ScanTarget));
        return Task.FromResult<IInvoice>(null);
      }
      return Task.Factory.StartNew<IInvoice>(() =>
      {
        try
        {
          logger.Info("[Payslip] Extract payslip");
          if (cancellationToken.IsCancellationRequested)
          {
            logger.Info("[Payslip] Operation cancelled");
            return null;
          }
          List<OCRPayslip> ocrPayslipList = this.Recognize(logger, bitmaps, cancellationToken);
          // After sorting with PayslipComparer, only the first candidate is used.
          ocrPayslipList?.Sort(PayslipComparer.Instance);
          if (ocrPayslipList == null || ocrPayslipList.Count == 0 || string.IsNullOrEmpty(ocrPayslipList[0].Payslip))
          {
            logger.Info("[Payslip] Payslip is empty skipped...");
            return null;
          }
          string payslipResult = ocrPayslipList[0].Payslip;
          // With this option, a top candidate that RedESPostFinder also matches yields no invoice
          // rather than falling back to another candidate.
          if (context.IgnoreRedESPost)
          {
            string[] payslip = new RedESPostFinder().FindPayslip(payslipResult);
            if (payslip != null && payslip.Length != 0)
            {
              logger.Info("Payslip '" + payslipResult + "' ignored because ignore option is enabled");
              return null;
            }
          }
          logger.Info("[Payslip] Create Metadata out of payslip " + payslipResult);
          return new PayslipInvoice(new PayslipMetadata(this._payslipParser.Parse(payslipResult), payslipResult));
        }
        catch (System.Exception ex)
        {
          if (cancellationToken.IsCancellationRequested)
            logger.Info("[Payslip] Operation cancelled");
          else
            logger.ErrorException("[Payslip] Exception while trying to exctract payslip", ex);
          return null;
        }
      }, cancellationToken, TaskCreationOptions.LongRunning, LimitedConcurrencyLevelTaskScheduler.Default);
    }

    /// <summary>
    /// Returns the candidates in the order found, or null when none were found. It also returns
    /// null whenever a cancellation check sees the token cancelled, dropping what was collected.
    /// </summary>
    private List<OCRPayslip> Recognize(
      ILogger logger,
      IEnumerable<Bitmap> images,
      CancellationToken cancellationToken)
    {
      List<OCRPayslip> ocrPayslipList;
      // One engine serves every region, bitmap and mode, and is disposed when Recognize returns.
      using (TesseractEngine engine = new TesseractEngine(OCRSettings.TessData, OCRSettings.Languages[0], EngineMode.Default))
      {
        engine.SetVariable("tessedit_char_whitelist", OCRSettings.WhiteList);
        engine.SetVariable("tessedit_create_hocr", "0");
        ocrPayslipList = new List<OCRPayslip>();
        // Holds every candidate string already recorded, so the same payslip found on another
        // page, region or pass is not added twice.
        HashSet<string> stringSet = new HashSet<string>();
        foreach (PayslipExtractor.R rect in PayslipExtractor._rects)
        {
          int num = 0;
          // The bitmap sequence is enumerated again for each region, so its source must support
          // repeated enumeration; num counts bitmaps from 0 within each pass.
          foreach (Bitmap image in images)
          {
            if (cancellationToken.IsCancellationRequested)
              return null;
            List<Bitmap> bitmapList = new List<Bitmap>();
            if (rect != null)
            {
              // Percent to pixels, truncated: a 1000x2000 bitmap with the strip region gives left
              // 250, top 1800, right 990 and bottom 1980, so the crop is Rectangle(251, 1801, 740,
              // 180).
              int left = image.Width * rect.X1 / 100;
              int top = image.Height * rect.Y1 / 100;
              int right = image.Width * rect.X2 / 100;
              int bottom = image.Height * rect.Y2 / 100;
              Rectangle area = new Rectangle(left + 1, top + 1, right - left, bottom - top);
              Bitmap bitmap = image.CropArea(area);
              if (cancellationToken.IsCancellationRequested)
                return null;
              // Both inserts go at the front, so the half-size crop, 370x90 in the example, is
              // read before the full crop.
              bitmapList.Insert(0, bitmap);
              Bitmap halfSize = bitmap.ResizeImage(bitmap.Width / 2, bitmap.Height / 2);
              if (cancellationToken.IsCancellationRequested)
                return null;
              bitmapList.Insert(0, halfSize);
            }
            else
              bitmapList.Add(image);
            foreach (Bitmap croppedImage in bitmapList)
            {
              // Every bitmap in the list is disposed after its pass, including the enumerated
              // bitmap itself when the region is null.
              using (croppedImage)
              {
                List<Rectangle> rectangleList = new List<Rectangle>();
                foreach (PageSegMode pageSegMode in PayslipExtractor._modes)
                {
                  if (cancellationToken.IsCancellationRequested)
                    return null;
                  using (Page ocrPage = this.GetOCRPage(logger, engine, croppedImage, pageSegMode))
                  {
                    if (cancellationToken.IsCancellationRequested)
                      return null;
                    using (ResultIterator resultIterator = ocrPage.GetIterator())
                    {
                      if (cancellationToken.IsCancellationRequested)
                        return null;
                      bool flag = true;
                      if (resultIterator != null)
                      {
                        do
                        {
                          if (cancellationToken.IsCancellationRequested)
                            return null;
                          string lineText = resultIterator.GetText(PageIteratorLevel.TextLine)?.TrimEnd();
                          if (cancellationToken.IsCancellationRequested)
                            return null;
                          // Only lines with a '>' can hold a payslip. Their boxes are kept even
                          // when no pattern matched, so the second pass can retry them.
                          if (!string.IsNullOrEmpty(lineText) && lineText.Contains(">"))
                          {
                            logger.Info("[OCR] Text found: '" + lineText + "'");
                            string topPayslip = PayslipFinder.GetTopPayslip(lineText);
                            Rect box;
                            if (topPayslip != null && !stringSet.Contains(topPayslip))
                            {
                              PayslipNumber number = new PayslipNumber(topPayslip);
                              stringSet.Add(topPayslip);
                              ocrPayslipList.Add(new OCRPayslip()
                              {
                                Payslip = topPayslip,
                                Page = num,
                                PayslipNumber = number
                              });
                              // Only a check-valid candidate of at least 27 characters ends the
                              // whole search; shorter or invalid ones are kept while scanning goes
                              // on.
                              if (number.CheckResult == ESRCheckResult.VALID & topPayslip.Length >= 27)
                                return ocrPayslipList;
                            }
                            resultIterator.TryGetBoundingBox(PageIteratorLevel.TextLine, out box);
                            rectangleList.Add(new Rectangle(box.X1, box.Y1, box.Width, box.Height));
                          }
                          flag = resultIterator.Next(PageIteratorLevel.TextLine);
                        }
                        while (flag);
                        continue;
                      }
                      continue;
                    }
                  }
                }
                // Second pass: each recorded line box is cropped and read again on its own under
                // each mode, so Tesseract sees just that line.
                if (rectangleList.Count != 0)
                {
                  foreach (PageSegMode mode in PayslipExtractor._modes)
                  {
                    foreach (Rectangle rectangle in rectangleList)
                    {
                      if (cancellationToken.IsCancellationRequested)
                        return null;
                      string match = null;
                      // The boxes come from OCR of croppedImage, so they are in its coordinates
                      // and are cropped from it, not from the source bitmap.
                      using (Bitmap bitmap = croppedImage.CropArea(rectangle))
                      {
                        using (Page ocrPage = this.GetOCRPage(logger, engine, bitmap, mode))
                        {
                          if (cancellationToken.IsCancellationRequested)
                            return null;
                          string pageText = ocrPage.GetText()?.TrimEnd();
                          if (!string.IsNullOrEmpty(pageText) && pageText.Contains(">"))
                          {
                            logger.Info("[OCR] Text found: '" + pageText + "'");
                            match = PayslipFinder.GetTopPayslip(pageText);
                          }
                        }
                      }
                      if (match != null && !stringSet.Contains(match))
                      {
                        PayslipNumber number = new PayslipNumber(match);
                        stringSet.Add(match);
                        ocrPayslipList.Add(new OCRPayslip()
                        {
                          Payslip = match,
                          Page = num,
                          PayslipNumber = number
                        });
                        if (number.CheckResult == ESRCheckResult.VALID && match.Length >= 27)
                          return ocrPayslipList;
                      }
                    }
                  }
                }
              }
            }
            ++num;
          }
        }
        return ocrPayslipList.Count > 0 ? ocrPayslipList : null;
      }
    }

    /// <summary>
    /// Returns null when Tesseract throws, after logging the exception.
    /// </summary>
    private Page GetOCRPage(
      ILogger logger,
      TesseractEngine engine,
      Bitmap bitmap,
      PageSegMode mode)
    {
      try
      {
        return engine.Process(bitmap, new PageSegMode?(mode));
      }
      catch (System.Exception ex)
      {
        logger.ErrorException("[OCR]", ex);
        return null;
      }
    }

    /// <summary>
    /// Region bounds as whole percentages of the bitmap: X1/Y1 are the start and X2/Y2 the end. The
    /// parameterless form leaves X at 0 and Y at 100.
    /// </summary>
    public class R
    {
      public int X1;
      public int X2;
      public int Y1 = 100;
      public int Y2 = 100;

      public R()
      {
      }

      public R(int x1, int y1, int x2, int y2)
      {
        this.X1 = x1;
        this.Y1 = y1;
        this.X2 = x2;
        this.Y2 = y2;
      }
    }
  }
}
