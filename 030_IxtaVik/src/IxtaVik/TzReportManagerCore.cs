using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using combit.Reporting;
using TelbeNix;

namespace IxtaVik
{
    /// <summary>
    /// Druck eines Berichts über List &amp; Label: lädt den Bericht aus dem DataSet des Servers (Tabelle _Report_Report, TzReportBase.GetDataSet: Name, Typ,
    /// Projekt reportBody, Hauptdatenbereich dataMember, Etikett isLabel; Daten in den Tabellen _Report_*) und exportiert
    /// ihn in eine Datei (TzReportsManager.PrintListReportInAttachment, die Druckaktion der Automatisierung).
    /// </summary>
    public partial class TzReportManagerCore : IDisposable
    {
        #region Felder

        const string ReportTableName = "_Report_Report";
        const string DataTablePrefix = "_Report_";

        protected LlLanguage language;
        protected readonly NLogger logger;
        protected ListLabel ll;
        protected LlProject llProject = LlProject.List;
        protected DataSet reportData;

        /// <summary>Kennung der Berichtsausgabe in den Protokollzeilen (Prozess)</summary>
        public static readonly string id = "Report" + System.Diagnostics.Process.GetCurrentProcess().Id;

        // Vorschaudateien, die Print angelegt hat (RemoveTemporaryFiles löscht sie)
        readonly List<string> printFiles = new List<string>();

        #endregion

        #region Ereignisse

        /// <summary>Ort und Format eines Exports (Dialog des Clients) lesen oder merken</summary>
        public delegate void TzExportSettingsEventHandler(TzExportSettingsEventArgs e);

        /// <summary>Fortschritt beim Druck mehrerer Berichte (Index des Berichts, Abbruch)</summary>
        public delegate void TzPrintProgressEventHandler(TzPrintProgressEventArgs e);

        /// <summary>Vor der Ausgabe eines Berichts von Print; Cancel bricht ab</summary>
        public event TzPrintProgressEventHandler OnBeforePrintProgress;

        /// <summary>Nach der Ausgabe eines Berichts von Print</summary>
        public event TzPrintProgressEventHandler OnAfterPrintProgress;

        #endregion

        #region Konstruktor

        public TzReportManagerCore(LlLanguage language, NLogger logger = null)
        {
            this.language = language;
            this.logger = logger;
        }

        #endregion

        #region Eigenschaften

        /// <summary>Name des geladenen Berichts</summary>
        public string Name { get; private set; }

        /// <summary>Typ des geladenen Berichts</summary>
        public TzReportType ReportType { get; private set; }

        /// <summary>Projektdatei des Berichts (sein reportBody), temporär</summary>
        public string FileName { get; private set; }

        /// <summary>Hauptdatenbereich des Berichts</summary>
        public string DataMember { get; private set; }

        /// <summary>ID des geladenen Berichts (Guid.Empty, wenn der Bericht neu ist)</summary>
        public Guid ReportID { get; private set; }

        /// <summary>Mandant des geladenen Berichts (-1: für alle Mandanten)</summary>
        public int ClientFID { get; private set; } = -1;

        /// <summary>Projekt des geladenen Berichts, wie es vom Server kam</summary>
        public string ReportBody { get; private set; }

        #endregion

        #region Export

        /// <summary>
        /// Exportiert einen Bericht in die Datei fileName; false mit der Meldung, wenn es nicht gelingt
        /// </summary>
        public bool Export(DataSet ds, string fileName, LlExportTarget exportTarget, bool showResult, out string message)
        {
            try
            {
                Load(ds);
                SetListLabel();
                return Export(fileName, exportTarget, showResult, out message);
            }
            catch (Exception e)
            {
                return Failed(e, out message);
            }
        }

        /// <summary>
        /// Exportiert mehrere Berichte in eine Datei: die Daten jedes Berichts mit seiner Nummer vor den Tabellen
        /// </summary>
        public bool Export(List<DataSet> dataSets, string fileName, LlExportTarget exportTarget, out string message)
        {
            try
            {
                if (dataSets == null || dataSets.Count == 0)
                    throw new ArgumentException("No report", nameof(dataSets));

                var all = new DataSet("Reports");
                string dataMember = null;
                for (int i = 0; i < dataSets.Count; i++)
                {
                    Load(dataSets[i]);
                    foreach (DataTable table in reportData.Tables)
                    {
                        DataTable copy = table.Copy();
                        copy.TableName = (i + 1) + table.TableName;
                        all.Tables.Add(copy);
                        if (i == 0 && table.TableName == DataMember)
                            dataMember = copy.TableName;
                    }
                }
                Name = string.Join(", ", dataSets.Select(d => Convert.ToString(d.Tables[ReportTableName].Rows[0]["name"]).Trim()));
                reportData = all;
                DataMember = dataMember;
                SetListLabel();
                return Export(fileName, exportTarget, false, out message);
            }
            catch (Exception e)
            {
                return Failed(e, out message);
            }
        }

        bool Export(string fileName, LlExportTarget exportTarget, bool showResult, out string message)
        {
            LogMessage("Export", Name + " -> " + exportTarget + " " + fileName);
            var config = new ExportConfiguration(exportTarget, fileName, FileName)
            {
                ShowResult = showResult,
                ProjectType = llProject
            };
            ll.Export(config);
            message = string.Empty;
            return true;
        }

        bool Failed(Exception e, out string message)
        {
            message = e.Message;
            LogMessage("Export", "failed: " + e.Message);
            return false;
        }

        /// <summary>
        /// Gibt mehrere Berichte (je ein DataSet des Servers) zusammen aus: die Daten aller Berichte in eine Vorschaudatei
        /// (HTML); meldet jeden Bericht vor und nach seiner Ausgabe. Gibt den Pfad der Datei zurück, leer bei Abbruch.
        /// </summary>
        public string Print(List<DataSet> dataSets)
        {
            if (dataSets == null || dataSets.Count == 0)
                return string.Empty;

            for (int i = 0; i < dataSets.Count; i++)
            {
                var args = new TzPrintProgressEventArgs(false, i);
                OnBeforePrintProgress?.Invoke(args);
                if (args.Cancel)
                    return string.Empty;
                Load(dataSets[i]);
                CheckDocumentImage(dataSets[i]);
                OnAfterPrintProgress?.Invoke(new TzPrintProgressEventArgs(false, i));
            }

            string fileName = Path.ChangeExtension(TzTypesSettings.GetTempFileName(), ".html");
            if (!Export(dataSets, fileName, LlExportTarget.Html, out string message))
                throw new ListLabelException(message);
            printFiles.Add(fileName);
            return fileName;
        }

        /// <summary>
        /// Bericht mit einem Dokument (Typ DOCUMENT, DOCUMENT_TEMPLATE): das Bild des Dokuments auf dem Server mit der Datei
        /// abgleichen (TzReportManagerCore.Client.cs: OnNeedSaveImage)
        /// </summary>
        partial void CheckDocumentImage(DataSet ds);

        #endregion

        #region Sprache, temporäre Dateien

        /// <summary>Sprache des Renderers für die nächste Ausgabe</summary>
        public void SetLanguage(LlLanguage lang)
        {
            language = lang;
        }

        /// <summary>Löscht die Projektdatei des geladenen Berichts; mit withPrintFiles auch die Vorschaudateien von Print</summary>
        public void RemoveTemporaryFiles(bool withPrintFiles)
        {
            DeleteProjectFile();
            if (!withPrintFiles)
                return;
            foreach (string file in printFiles)
                if (File.Exists(file))
                    File.Delete(file);
            printFiles.Clear();
        }

        #endregion

        #region Laden

        /// <summary>
        /// Liest Bericht und Daten aus dem DataSet des Servers; das Projekt kommt in eine temporäre Datei
        /// </summary>
        protected void Load(DataSet ds)
        {
            if (ds == null || !ds.Tables.Contains(ReportTableName) || ds.Tables[ReportTableName].Rows.Count == 0)
                throw new ArgumentException("The data set holds no report (table " + ReportTableName + ")");

            DataRow report = ds.Tables[ReportTableName].Rows[0];
            Name = Value(report, "name");
            ReportType = report.Table.Columns.Contains("reportType") && report["reportType"] != DBNull.Value
                ? (TzReportType)Convert.ToInt32(report["reportType"]) : TzReportType.AllReports;
            llProject = report.Table.Columns.Contains("isLabel") && report["isLabel"] is bool isLabel && isLabel ? LlProject.Label : LlProject.List;

            DeleteProjectFile();
            FileName = TzTypesSettings.GetTempFileName();
            ReportBody = Value(report, "reportBody");
            ReportID = report.Table.Columns.Contains("reportID") && report["reportID"] is Guid reportID ? reportID : Guid.Empty;
            ClientFID = report.Table.Columns.Contains("clientFID") && report["clientFID"] != DBNull.Value ? Convert.ToInt32(report["clientFID"]) : -1;
            File.WriteAllText(FileName, ReportBody, Encoding.UTF8);

            // Daten des Berichts: die Tabellen _Report_* (ohne sie alle ausser der Berichtstabelle) mit ihren Beziehungen
            reportData = ds.Copy();
            bool withPrefix = reportData.Tables.Cast<DataTable>().Any(t => t.TableName.StartsWith(DataTablePrefix, StringComparison.Ordinal));
            foreach (DataTable table in reportData.Tables.Cast<DataTable>().ToArray())
            {
                if (table.TableName == ReportTableName || (withPrefix && !table.TableName.StartsWith(DataTablePrefix, StringComparison.Ordinal)))
                {
                    foreach (DataRelation relation in table.ParentRelations.Cast<DataRelation>().Concat(table.ChildRelations.Cast<DataRelation>()).ToArray())
                        reportData.Relations.Remove(relation);
                    foreach (DataTable other in reportData.Tables)
                        foreach (ForeignKeyConstraint key in other.Constraints.OfType<ForeignKeyConstraint>().Where(k => k.Table == table || k.RelatedTable == table).ToArray())
                            other.Constraints.Remove(key);
                    reportData.Tables.Remove(table);
                }
            }

            string dataMember = Value(report, "dataMember");
            DataMember = reportData.Tables.Contains(DataTablePrefix + dataMember) ? DataTablePrefix + dataMember
                : reportData.Tables.Contains(dataMember) ? dataMember : null;
        }

        /// <summary>
        /// Gibt die Daten des geladenen Berichts dem Renderer
        /// </summary>
        protected void SetListLabel()
        {
            ll?.Dispose();
            reportData.DataSetName = string.IsNullOrEmpty(Name) ? "Report" : Name;
            ll = new ListLabel(language)
            {
                DataSource = reportData,
                DataMember = DataMember
            };
        }

        static string Value(DataRow row, string column) =>
            row.Table.Columns.Contains(column) && row[column] != DBNull.Value
                ? (row[column] is byte[] bytes ? Encoding.UTF8.GetString(bytes) : Convert.ToString(row[column])).Trim()
                : string.Empty;

        #endregion

        #region Protokoll, Ende

        protected void LogMessage(string method, string message)
        {
            logger?.LogInfo("{0}\t{1}", method, message);
        }

        void DeleteProjectFile()
        {
            if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
                File.Delete(FileName);
            FileName = null;
        }

        public void Dispose()
        {
            ll?.Dispose();
            ll = null;
            DeleteProjectFile();
        }

        #endregion
    }
}
