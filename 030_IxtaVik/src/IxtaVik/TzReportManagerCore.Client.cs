using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace IxtaVik
{
    /// <summary>
    /// Teil der Berichtsausgabe, den der Client (015 TzReportManagerCoreExt) braucht: die laufende Aktion
    /// (Entwurf, Export, Druck ...), mit TzReportPrintAction aus 027, und das Speichern des Dokumentbilds (OnNeedSaveImage).
    /// </summary>
    public partial class TzReportManagerCore
    {
        /// <summary>Was die Berichtsausgabe gerade tut</summary>
        protected TzReportPrintAction action = TzReportPrintAction.Print;

        /// <summary>Das Bild des Dokuments eines Berichts ist neu gelesen worden und soll auf dem Server gespeichert werden</summary>
        public event TzNeedSaveImageEventHandler OnNeedSaveImage;

        /// <summary>
        /// Bericht mit einem eingebetteten Dokument (kein Verweis): fehlt das Bild auf dem Server oder hat die Datei des Dokuments
        /// eine andere Grösse als das gespeicherte Bild, wird das Bild aus der Datei gelesen und über OnNeedSaveImage gemeldet
        /// </summary>
        partial void CheckDocumentImage(DataSet ds)
        {
            if (OnNeedSaveImage == null || (ReportType != TzReportType.OLEObject && ReportType != TzReportType.BMP))
                return;

            DataTable filter = ds.Tables["_Report_ReportFilter"] ?? ds.Tables["ReportFilter"];
            if (filter == null || filter.Rows.Count == 0 || !filter.Columns.Contains("isLink") || !filter.Columns.Contains("filePath")
                || !filter.Columns.Contains("image"))
                return;

            DataRow row = filter.Rows[0];
            if (row["isLink"] is bool isLink && isLink)
                return;
            string fileName = Convert.ToString(row["filePath"]).Trim();
            if (fileName.Length == 0 || !File.Exists(fileName))
                return;

            Bitmap document;
            try
            {
                document = new Bitmap(fileName);
            }
            catch (ArgumentException)
            {
                // kein Bild (OLE-Dokument): das Bild zeichnet die Vorschau
                return;
            }

            using (document)
            {
                if (row["image"] is byte[] stored && stored.Length > 0)
                {
                    using (MemoryStream ms = new MemoryStream(stored))
                    using (Bitmap image = new Bitmap(ms))
                        if (image.Size == document.Size)
                            return;
                }

                TzNeedSaveImageEventArgs args = new TzNeedSaveImageEventArgs();
                args.reportID = ReportID;
                args.documentIsLink = false;
                args.documentFileName = fileName;
                using (MemoryStream ms = new MemoryStream())
                {
                    document.Save(ms, ImageFormat.Bmp);
                    args.documentImage = ms.ToArray();
                }
                LogMessage("Print", Name + ": document image " + fileName);
                OnNeedSaveImage(args);
            }
        }
    }
}
