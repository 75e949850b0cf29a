using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Core;
using TordaVo.Core.Adapters;
using TordaVo.Core.Services;

namespace TordaVo.Converters
{
  /// <summary>
  /// PDF in ein (mehrseitiges) TIFF mit context.Dpi, wie es der BitmapReader liest.
  /// Statt des verlorenen PDF-SDK rendert poppler (pdftoppm) die Seiten; tiffcp (libtiff) fügt sie zusammen.
  /// </summary>
  public class PdfToImageFileConverter : IPdfToImageFileConverter
  {
    public async Task<string> Convert(ILogger logger, string filePath, ScanContext context, CancellationToken cancellationToken)
    {
      string outputRoot = Path.Combine(Path.GetTempPath(), "TordaVo_" + Guid.NewGuid().ToString("N"));
      logger.Info(ConvertStrings.MsgRendering + "(all) at " + context.Dpi + " dpi");
      int exitCode = await Run("pdftoppm", $"-r {context.Dpi} -tiff \"{filePath}\" \"{outputRoot}\"", cancellationToken);
      string[] pages = Directory.GetFiles(Path.GetDirectoryName(outputRoot), Path.GetFileName(outputRoot) + "-*.tif").OrderBy(p => p).ToArray();
      context.TempFiles.AddRange(pages);
      if (exitCode != 0 || pages.Length == 0)
        throw new InvalidDataException(ConvertStrings.MsgInputErr + " " + filePath);
      if (pages.Length == 1)
        return pages[0];

      string tiffPath = outputRoot + ".tif";
      context.TempFiles.Add(tiffPath);
      if (await Run("tiffcp", string.Join(" ", pages.Select(p => $"\"{p}\"")) + $" \"{tiffPath}\"", cancellationToken) != 0)
        throw new IOException(ConvertStrings.MsgOutputErr + " " + tiffPath);
      logger.Info(ConvertStrings.MsgOutputOk);
      return tiffPath;
    }

    private static Task<int> Run(string fileName, string arguments, CancellationToken cancellationToken)
    {
      return Task.Run(() =>
      {
        var info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardError = true };
        using (Process process = Process.Start(info))
        using (cancellationToken.Register(() => { try { process.Kill(); } catch (InvalidOperationException) { } }))
        {
          process.StandardError.ReadToEnd();
          process.WaitForExit();
          cancellationToken.ThrowIfCancellationRequested();
          return process.ExitCode;
        }
      }, cancellationToken);
    }
  }
}
