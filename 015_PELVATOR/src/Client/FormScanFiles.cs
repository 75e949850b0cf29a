using System.Collections.Generic;

namespace PelvaTor
{
    /// <summary>
    /// Dateien, die zum Scannen (Belegerkennung) übergeben werden können
    /// </summary>
    public partial class FormScanFiles
    {
        #region Fields

        /// <summary>
        /// Dateiendungen (klein geschrieben, mit Punkt) der Bild- und PDF-Dateien,
        /// die der Scan annimmt; dieselben wie im Dateidialog von FormPayslipOCR
        /// </summary>
        public static readonly List<string> scanExt = new List<string>
        {
            ".jpg", ".jpeg", ".jfif", ".tif", ".tiff", ".bmp", ".gif", ".png", ".pdf",
        };

        #endregion Fields
    }
}
