using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TordaVo.DTO;

namespace TordaVo.Core
{
    /// <summary>
    /// Was gesucht wird: QR-Rechnung, Einzahlungsschein (ESR) oder beides
    /// </summary>
    public enum ScanTarget
    {
        ALL,
        QR,
        PAYSLIP,
        Payslip = PAYSLIP
    }

    /// <summary>
    /// DPI-Bereich, in dem ein PDF gerendert wird (Minimum bis Maximum, Schritt 1)
    /// </summary>
    public class DpiRange
    {
        public DpiRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public int Minimum { get; }
        public int Maximum { get; }
    }

    public class ScanOptions
    {
        public ScanTarget ScanTarget { get; set; } = ScanTarget.ALL;
        public DpiRange[] DPIs { get; set; } = { new DpiRange(300, 300) };
        public bool IgnoreRedESPost { get; set; }

        public ScanOptions OfTarget(ScanTarget scanTarget)
        {
            return new ScanOptions { ScanTarget = scanTarget, DPIs = DPIs, IgnoreRedESPost = IgnoreRedESPost };
        }

        public static ScanOptions[] CreateDefaultOptions()
        {
            return new[] { new ScanOptions() };
        }
    }

    /// <summary>
    /// Zustand eines Erkennungsdurchgangs (eine DPI-Stufe, ein Ziel)
    /// </summary>
    public class ScanContext
    {
        public ScanContext(int dpi, bool ignoreRedESPost, ScanTarget scanTarget)
        {
            Dpi = dpi;
            IgnoreRedESPost = ignoreRedESPost;
            ScanTarget = scanTarget;
        }

        public int Dpi { get; }
        public bool IgnoreRedESPost { get; }
        public ScanTarget ScanTarget { get; }

        /// <summary>
        /// Erzeugte Bilddateien, die der ScanService am Ende löscht
        /// </summary>
        public List<string> TempFiles { get; } = new List<string>();
    }

    public class ScanResult
    {
        public ScanResult(string filePath, IInvoice invoice, string log)
        {
            FilePath = filePath;
            Invoice = invoice;
            Log = log;
        }

        public string FilePath { get; }
        public IInvoice Invoice { get; }
        public string Log { get; }
    }

    public interface IScanService
    {
        Task<ScanResult> Recognize(string filePath, ScanOptions[] options, CancellationToken cancellationToken);
    }

    public static class Utils
    {
        public static bool EqualNoCase(string a, string b)
        {
            return string.Equals(a, b, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
