using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelbeNix;

namespace PelvaTor.Classes.DMSDocuments.DocumentManagement
{
    /// <summary>
    /// Zugriff auf eine Dokumentablage über den Server (Befehle CMD_FILE_MANAGER_*): Liste, Herunterladen,
    /// Hochladen, Ändern und Löschen der Dokumente. Fehler zeigt die Ablage dem Fenster owner an.
    /// </summary>
    public interface IDocumentManager<T, TI> where T : DocumentInfo<TI>, new() where TI : IDMSFileSettings
    {
        /// <summary>Alle Dokumente der Ablage; null bei einem Fehler.</summary>
        Task<IEnumerable<T>> LoadDocuments(IWin32Window owner, CancellationToken cancellationToken);

        /// <summary>Lädt das Dokument in die Datei filePath herunter; liefert den Pfad der Datei, null bei einem Fehler.</summary>
        Task<string> DownloadDocument(T document, string filePath, IWin32Window owner, CancellationToken cancellationToken);

        /// <summary>Legt die Datei filePath mit den Angaben von document in der Ablage ab; liefert das abgelegte Dokument, null bei einem Fehler.</summary>
        Task<T> UploadDocument(string filePath, T document, IWin32Window owner, CancellationToken cancellationToken);

        /// <summary>Ersetzt die Angaben des Dokuments document durch die von newDocument.</summary>
        Task<bool> UpdateDocument(T document, T newDocument, IWin32Window owner, CancellationToken cancellationToken);

        /// <summary>Löscht das Dokument aus der Ablage.</summary>
        Task<bool> DeleteDocument(T document, IWin32Window owner, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Dokumentdienst ohne Oberfläche: reicht die Aufträge an die Dokumentablage (IDocumentManager) weiter und
    /// merkt sich, wo die heruntergeladenen Dateien liegen (DocumentInfoHelper, lokaler Pfad).
    /// </summary>
    public class DocumentService<T, TI> where T : DocumentInfo<TI>, new() where TI : IDMSFileSettings
    {
        #region Fields
        private readonly IDocumentManager<T, TI> _documentManager;
        #endregion Fields

        #region Constructor
        public DocumentService(IDocumentManager<T, TI> documentManager)
        {
            _documentManager = documentManager;
        }
        #endregion Constructor

        #region Properties
        /// <summary>Fenster für die Fehlermeldungen des Servers.</summary>
        public IWin32Window Owner { get; set; }
        #endregion Properties

        #region Public methods
        public Task<IEnumerable<T>> LoadDocuments(CancellationToken cancellationToken)
        {
            return _documentManager.LoadDocuments(Owner, cancellationToken);
        }

        /// <summary>Lädt das Dokument herunter, wenn seine lokale Datei fehlt; true, wenn die lokale Datei da ist.</summary>
        public async Task<bool> DownloadDocument(T document, CancellationToken cancellationToken)
        {
            if (document.IsDownloaded())
                return true;

            string filePath = await _documentManager.DownloadDocument(document, document.GetLocalFilePath(true), Owner, cancellationToken);
            if (filePath == null)
            {
                document.SetLocalFilePath(isDelete: true);
                return false;
            }
            document.SetLocalFilePath(filePath);
            return true;
        }

        public Task<T> UploadDocument(string filePath, T document, CancellationToken cancellationToken)
        {
            return _documentManager.UploadDocument(filePath, document, Owner, cancellationToken);
        }

        public async Task<bool> UpdateDocumentInfo(T document, T newDocument, CancellationToken cancellationToken)
        {
            bool result = await _documentManager.UpdateDocument(document, newDocument, Owner, cancellationToken);
            if (result)
                document.ClearInternalMetadata();
            return result;
        }

        public async Task<bool> DeleteDocument(T document, CancellationToken cancellationToken)
        {
            bool result = await _documentManager.DeleteDocument(document, Owner, cancellationToken);
            if (result)
            {
                // die heruntergeladene Kopie gehört zu keinem Dokument mehr
                string localFilePath = document.GetLocalFilePath();
                if (localFilePath != null)
                    IxtaVik.TzUtils.DeleteFile(localFilePath, false);
                document.ClearInternalMetadata();
            }
            return result;
        }
        #endregion Public methods
    }
}
