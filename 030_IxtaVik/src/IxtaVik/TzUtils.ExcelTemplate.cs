using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        /// <summary>
        /// Excel-Online-Werkzeug (Menü Extras des PelvaTor): öffnet die Excel-Vorlage in der Sprache languageName
        /// (Berichtssprache des Mandanten) aus dem Ordner "Excel" des Programms, Unterordner der Sprache; fehlt dieser,
        /// die Vorlage im Ordner selbst. Ohne Vorlage eine Meldung.
        /// </summary>
        public static void RunExcelTemplate(string languageName)
        {
            string root = Path.Combine(TzTypesSettings.AppPath, "Excel");
            string folder = string.IsNullOrEmpty(languageName) ? root : Path.Combine(root, languageName);
            string file = FindExcelTemplate(folder) ?? FindExcelTemplate(root);
            if (file == null)
            {
                MessageBox.Show(Form.ActiveForm, TzLocalization.CreateText(0, "The Excel template was not found in {0}.", folder),
                    TzLocalization.CreateText(520040, "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                TzFormException.ShowException(ex, Form.ActiveForm);
            }
        }

        // erste Excel-Datei (Vorlage oder Arbeitsmappe mit Makros) des Ordners, nach Namen
        private static string FindExcelTemplate(string folder)
        {
            if (!Directory.Exists(folder))
                return null;
            return Directory.GetFiles(folder)
                .Where(f => new[] { ".xltm", ".xltx", ".xlt", ".xlsm", ".xlsx", ".xls" }.Contains(Path.GetExtension(f).ToLowerInvariant()))
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .FirstOrDefault();
        }
    }
}
