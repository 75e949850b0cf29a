using System;
using System.Threading.Tasks;
using PelriDor;
using IxtaVik;
using TelbeNix;

namespace PelvaTor.Classes.DMSDocuments
{
    /// <summary>
    /// Ein Dokument im DMS, wie es DocumentRetreiver in seiner Liste zeigt: seine Datei-Einstellungen
    /// (wie der Server sie liefert), die Zeile der Liste und die heruntergeladene Datei.
    /// </summary>
    public class Document
    {
        #region Eigenschaften

        /// <summary>
        /// Kennung in der Liste (auch Name der heruntergeladenen Datei)
        /// </summary>
        public Guid ID { get; } = Guid.NewGuid();

        /// <summary>
        /// Datei-Einstellungen im DMS (Datei, Name, Änderungsdatum, Indexfelder)
        /// </summary>
        public IDMSFileSettings Settings { get; private set; }

        /// <summary>
        /// Zeile der Dokumentenliste
        /// </summary>
        public TzRow GridRow { get; set; }

        /// <summary>
        /// Daten, die der Server zum Dokument liefert (z.B. die Buchung)
        /// </summary>
        public TzDataRow DataRow { get; private set; }

        /// <summary>
        /// Fehler beim Lesen der Daten des Dokuments
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Heruntergeladene Datei (null, solange nicht geladen)
        /// </summary>
        public string FilePath { get; set; }

        #endregion

        #region Methoden

        public void Init(TzDataRow dr, IDMSFileSettings settings)
        {
            DataRow = dr;
            Settings = settings;
        }

        /// <summary>
        /// Lädt die Datei herunter (FilePath)
        /// </summary>
        public Task<bool> GetDocumentAsync(DocumentRetreiver retreiver)
        {
            return retreiver.GetDocumentAsync(this);
        }

        /// <summary>
        /// Löscht das Dokument im DMS
        /// </summary>
        public Task<bool> DeleteDocumentsAsync(DocumentRetreiver retreiver)
        {
            return retreiver.DeleteDocumentAsync(this);
        }

        #endregion
    }
}
