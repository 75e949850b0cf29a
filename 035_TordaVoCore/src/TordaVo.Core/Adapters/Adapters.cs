using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.Core.Services;
using TordaVo.DTO;

namespace TordaVo.Core.Adapters
{
    /// <summary>
    /// Sucht in den Seitenbildern eine Rechnung (QR-Rechnung, Einzahlungsschein)
    /// </summary>
    public interface IExtractor
    {
        Task<IInvoice> Extract(ILogger logger, IEnumerable<Bitmap> bitmaps, ScanContext context, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Liest die Seiten einer Bilddatei
    /// </summary>
    public interface IBitmapReader
    {
        IEnumerable<Bitmap> GetBitmaps(ILogger logger, string imagePath);
    }

    /// <summary>
    /// Rendert ein PDF mit context.Dpi in eine Bilddatei und gibt deren Pfad zurück
    /// </summary>
    public interface IPdfToImageFileConverter
    {
        Task<string> Convert(ILogger logger, string filePath, ScanContext context, CancellationToken cancellationToken);
    }
}
