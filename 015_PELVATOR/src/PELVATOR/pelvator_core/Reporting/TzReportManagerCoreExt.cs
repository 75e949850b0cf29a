/*
 * Opens server-supplied reports (a DataSet holding the report and its data) in List & Label,
 * either in the designer or as an export to a file. Every public method first calls Load and then
 * SetListLabel on the base class, and only then uses the shared ll engine and FileName. Export
 * gets its last-used settings through OnNeedExportSettings and shows an export dialog. It renders
 * into a fresh temporary folder, then moves the results next to the chosen file. It reports the
 * confirmed settings back through OnSaveExportSettings.
 */
using combit.Reporting;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelbeNix;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public class TzReportManagerCoreExt : TzReportManagerCore
    {
        /// <summary>
        /// Raised before the export dialog opens, so that handlers can fill in the path, format
        /// index, open-after-export flag and save-locally flag. Unhandled, the dialog opens with
        /// default settings.
        /// </summary>
        public event TzExportSettingsEventHandler OnNeedExportSettings;
        /// <summary>
        /// Raised only when the dialog is confirmed with OK, carrying the settings the user chose
        /// so that they can be offered next time.
        /// </summary>
        public event TzExportSettingsEventHandler OnSaveExportSettings;

        public TzReportManagerCoreExt() : base(LlLanguage.Default, null) { }

        /// <summary>
        /// Öffnet den Bericht des Servers (DataSet mit Bericht und Daten) im Designer des Renderers; der Designer speichert
        /// das bearbeitete Projekt in FileName (der Aufrufer vergleicht es mit ReportBody).
        /// </summary>
        /// <param name="ds">Bericht und Daten, wie sie der Server zum Bearbeiten liefert</param>
        /// <param name="parentHandle">Fenster, über dem der Designer steht</param>
        public void Design(DataSet ds, IntPtr parentHandle)
        {
            var methodName = $"{TzReportManagerCore.id}\tDesign";
            base.LogMessage(methodName, "start");

            base.Load(ds);
            base.SetListLabel();

            // The designer opens and saves the project at FileName, the file that Load prepared.
            // This is why Load and SetListLabel must run first.
            ll.AutoProjectFile = base.FileName;
            ll.AutoProjectType = llProject;
            ll.Design();

            base.LogMessage(methodName, "success");
        }

        /// <summary>
        /// Macht die Rahmen der Objekte des Berichtsprojekts durchsichtig und schreibt das Projekt nach FileName.
        /// Die Objekte eines Projekts bearbeitet nur das Objektmodell des Designers von List &amp; Label; der Ersatz des
        /// Renderers (stubs/ListLabel) hat es nicht: der Bericht wird geladen, das Projekt bleibt unverändert und die
        /// Methode meldet das mit ListLabelException.
        /// </summary>
        public void MakeFramesTransparent(DataSet ds)
        {
            var methodName = $"{TzReportManagerCore.id}\tMakeFramesTransparent";
            base.LogMessage(methodName, "start");

            base.Load(ds);
            base.SetListLabel();

            throw new ListLabelException("The report project " + base.Name + " cannot be changed: the List & Label designer object model is not available");
        }

        public void Export(DataSet ds, TzDWIntegrationManager dwManager)
        {
            // Records the export action in the shared field before the report is loaded.
            action = TzReportPrintAction.Export;

            // Logger
            var methodName = $"{TzReportManagerCore.id}\tExport";
            base.LogMessage(methodName, "start");

            // Report laden
            base.Load(ds);
            base.SetListLabel();

            string fullFileName = String.Empty;
            bool showResult = false;
            bool zipFile = false;
            bool zipFileCreated = false;
            LlExportTarget exportTarget = default(LlExportTarget);

            var absName = base.Name;
            // Builds a character class from the invalid file-name characters. Each match becomes a
            // space and the result is trimmed, so "Sales/Q1 " becomes "Sales Q1" and can serve as
            // the suggested file name.
            var reg = new Regex($"[{Regex.Escape(new string(Path.GetInvalidFileNameChars()))}]",
                RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            absName = reg.Replace(absName, " ").Trim();

            // Dateiname und Pfad auslesen
            var exportSettingArgs = new TzExportSettingsEventArgs();
            if (OnNeedExportSettings != null)
                OnNeedExportSettings(exportSettingArgs);

            using (TzFormReportExport exp = new TzFormReportExport(exportSettingArgs.ExportPath, absName, base.ReportType))
            {
                exp.cmb_ExportFormat.SelectedIndex = exportSettingArgs.Index;
                exp.chb_OpenFileAfterExport.Checked = exportSettingArgs.OpenAfterSave;

                if (exp.ReportType == TzReportType.IcArchive)
                {
                    // The chained assignment sets three things from SaveLocally: whether the ZIP
                    // box is enabled, whether it is checked, and whether the local-archive box is
                    // checked. This happens only for IcArchive reports.
                    exp.chb_ZIPfile.Enabled = exp.chb_ZIPfile.Checked = exp.chb_SaveAsLocalArchive.Checked = exportSettingArgs.SaveLocally;
                }

                if (exp.ShowDialog() == DialogResult.OK)
                {
                    fullFileName = exp.FullFileName;
                    zipFileCreated = exp.SaveAsLocalArchive;
                    zipFile = exp.ZIPfile;
                    exportTarget = exp.ExtItem.target;
                    // The dialog reports ShowResult as a string, and only "1" counts as true.
                    showResult = exp.ShowResult == "1";

                    if (OnSaveExportSettings != null)
                    {
                        // Stores the directory of the chosen file, not the full name, along with
                        // the format index and the flags.
                        exportSettingArgs = new TzExportSettingsEventArgs(Path.GetDirectoryName(fullFileName), exp.cmb_ExportFormat.SelectedIndex, showResult, exp.ReportType == TzReportType.IcArchive, zipFileCreated);
                        OnSaveExportSettings(exportSettingArgs);
                    }
                }
            }

            // Cancelling the dialog leaves fullFileName empty, so nothing is exported.
            if (fullFileName == String.Empty)
                return;

            var path = Path.GetDirectoryName(fullFileName);
            absName = Path.GetFileName(fullFileName);
            absName = reg.Replace(absName, " ").Trim();
            // The final path keeps the user's chosen directory, but with the file name cleaned by
            // the same regex as above.
            var finalFullFilePath = Path.Combine(path, absName);





            // Dateibenennung
            var tempFileName = Path.GetFileNameWithoutExtension(fullFileName) + TzListLabelUtils.GetExtention(exportTarget);

            // Temporäres Verzeichnis anlegen
            var tempDirectory = Guid.NewGuid().ToString();
            // A new GUID subfolder keeps the files of this export apart from other exports, so the
            // loop below moves only files written here.
            var tempDirectoryPath = Path.Combine(TzTypesSettings.GetTempDirectory(true), tempDirectory);
            Directory.CreateDirectory(tempDirectoryPath);

            tempFileName = Path.Combine(tempDirectoryPath, tempFileName);
            absName = Path.GetFileName(tempFileName);

            // Logging
            base.LogMessage(methodName, "exportTarget " + exportTarget.ToString());
            base.LogMessage(methodName, "tempFileNameExt " + tempFileName);
            base.LogMessage(methodName, "fileName " + base.FileName);

            // Export
            var config = new ExportConfiguration(exportTarget, tempFileName, base.FileName);
            // The engine does not open the result itself, because the file is still in the temp
            // folder. It is opened later from its final path.
            config.ShowResult = false;
            config.BoxType = LlBoxType.StandardAbort;
            config.ProjectType = llProject;

            base.LogMessage(methodName, "Export");
            ll.Export(config);

            // The move and cleanup run only when the export actually wrote the file.
            if (File.Exists(tempFileName))
            {
                if (File.Exists(finalFullFilePath)) File.Delete(finalFullFilePath);
                File.Move(tempFileName, finalFullFilePath);

                // Any extra files the export wrote beside the main file are moved into the target
                // directory, overwriting files of the same name.
                foreach (var file in Directory.GetFiles(tempDirectoryPath))
                {
                    var destFileName = Path.Combine(path, Path.GetFileName(file));
                    if (File.Exists(destFileName)) File.Delete(destFileName);
                    File.Move(file, destFileName);
                }

                Directory.Delete(tempDirectoryPath, true);

                // A plain export is opened directly. A local archive is first passed to the
                // grabber along with the ZIP flag, and only then opened if requested.
                if (showResult && !zipFileCreated)
                {
                    Process.Start(finalFullFilePath);
                }
                else if (zipFileCreated && File.Exists(finalFullFilePath))
                {
                    TzDWGrabber.GrabHTMLFile(dwManager, finalFullFilePath, Path.GetDirectoryName(finalFullFilePath), zipFile);
                    if (showResult)
                    {
                        Process.Start(finalFullFilePath);
                    }
                }

                base.RemoveTemporaryFiles(false);

                // Logging
                base.LogMessage(methodName, "success");
            }
        }
    }
}
