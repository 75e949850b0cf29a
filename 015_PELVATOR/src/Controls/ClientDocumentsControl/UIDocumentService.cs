using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PelvaTor.Classes.DMSDocuments.DocumentManagement;
using TelbeNix;
using IxtaVik;

namespace PelvaTor.Controls.ClientDocumentsControl
{
    /// <summary>
    /// Dokumentdienst mit Oberfläche: Rückfragen, Datei-Dialoge und Fortschrittstexte um die Aufträge des
    /// DocumentService (Laden, Öffnen, Herunterladen, Hochladen, Löschen).
    /// </summary>
    public class UIDocumentService<T, TI> where T : DocumentInfo<TI>, new() where TI : IDMSFileSettings
    {
        #region Fields
        private IWin32Window _owner;
        #endregion Fields

        #region Constructor
        public UIDocumentService(IWin32Window owner, DocumentService<T, TI> documentService)
        {
            DocumentService = documentService ?? throw new ArgumentNullException(nameof(documentService));
            Owner = owner;
        }
        #endregion Constructor

        #region Properties
        public DocumentService<T, TI> DocumentService { get; }

        /// <summary>Fenster der Dialoge und Meldungen (auch der Fehlermeldungen des Servers).</summary>
        public IWin32Window Owner
        {
            get { return _owner; }
            set
            {
                _owner = value;
                DocumentService.Owner = value;
            }
        }
        #endregion Properties

        #region Public methods
        /// <summary>Alle Dokumente; null bei einem Fehler.</summary>
        public async Task<IEnumerable<T>> LoadDocuments(Action<string> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            progress?.Invoke(TzLocalization.Localize("ID_DOCSGRID_LOAD_DOCS"));
            try
            {
                return await DocumentService.LoadDocuments(cancellationToken);
            }
            finally
            {
                progress?.Invoke(null);
            }
        }

        /// <summary>Holt die Datei des Dokuments (wenn sie noch nicht da ist); true, wenn sie lokal vorliegt.</summary>
        public async Task<bool> DownloadDocument(T document, Action<string> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (document == null)
                return false;
            progress?.Invoke(string.Format(TzLocalization.Localize("ID_DOCSGRID_DOWNLOAD_DOC"), document.FileName));
            try
            {
                return await DocumentService.DownloadDocument(document, cancellationToken);
            }
            finally
            {
                progress?.Invoke(null);
            }
        }

        /// <summary>Öffnet die Dokumente mit dem Programm, das das System für ihre Dateiart vorsieht.</summary>
        public async Task OpenDocuments(T[] documents, Action<string> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            foreach (T document in (documents ?? new T[0]).Where(doc => doc != null))
            {
                if (cancellationToken.IsCancellationRequested || !await DownloadDocument(document, progress, cancellationToken))
                    return;

                progress?.Invoke(string.Format(TzLocalization.Localize("ID_DOCSGRID_OPEN_DOC"), document.FileName));
                try
                {
                    Process.Start(document.GetLocalFilePath());
                }
                catch (Exception ex)
                {
                    TzClient.ShowException(ex);
                }
                finally
                {
                    progress?.Invoke(null);
                }
            }
        }

        /// <summary>Speichert die Dokumente unter ihrem Namen in einen Ordner, den der Benutzer wählt.</summary>
        public async Task DownloadDocuments(T[] documents, Action<string> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            documents = (documents ?? new T[0]).Where(doc => doc != null).ToArray();
            if (documents.Length == 0)
                return;

            string folder;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(Owner) != DialogResult.OK)
                    return;
                folder = dialog.SelectedPath;
            }

            foreach (T document in documents)
            {
                if (cancellationToken.IsCancellationRequested || !await DownloadDocument(document, progress, cancellationToken))
                    return;
                File.Copy(document.GetLocalFilePath(), Path.Combine(folder, Path.GetFileName(document.FileName)), true);
            }
        }

        /// <summary>
        /// Legt die im Dialog gewählten Dateien (mehrere, wenn multiselect) in der Ablage ab. prepare setzt vor dem
        /// Ablegen die Angaben jedes Dokuments (z.B. IsMandate); jedes abgelegte Dokument geht an uploaded.
        /// true, wenn alle Dateien abgelegt sind.
        /// </summary>
        public async Task<bool> UploadDocuments(bool multiselect, Action<string> progress = null, Action<T> prepare = null, Action<T> uploaded = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            string[] filePaths;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = multiselect;
                if (dialog.ShowDialog(Owner) != DialogResult.OK)
                    return false;
                filePaths = dialog.FileNames;
            }

            progress?.Invoke(TzLocalization.Localize("ID_DOCSGRID_UPLOAD_DOCS"));
            try
            {
                foreach (string filePath in filePaths)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return false;

                    progress?.Invoke(string.Format(TzLocalization.Localize("ID_DOCSGRID_UPLOAD_DOC"), Path.GetFileName(filePath)));
                    T newDocument = new T();
                    newDocument.Metadata["fileName"] = Path.GetFileName(filePath);
                    prepare?.Invoke(newDocument);

                    T document = await DocumentService.UploadDocument(filePath, newDocument, cancellationToken);
                    if (document == null)
                        return false;
                    uploaded?.Invoke(document);
                }
                return true;
            }
            finally
            {
                progress?.Invoke(null);
            }
        }

        /// <summary>Löscht die Dokumente (nach Rückfrage, wenn confirm); jedes gelöschte geht an deleted. true, wenn alle gelöscht sind.</summary>
        public async Task<bool> DeleteDocuments(T[] documents, bool confirm, Action<T> deleted = null, Action<string> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            documents = (documents ?? new T[0]).Where(doc => doc != null).ToArray();
            if (documents.Length == 0)
                return false;

            if (confirm && MessageBox.Show(Owner, TzLocalization.Localize("ID_DOCSGRID_TO_DELETE_DOCS"), TzLocalization.Localize("ID_DOCSGRID_DELETE"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            progress?.Invoke(TzLocalization.Localize("ID_DOCSGRID_DELETE_DOCS"));
            try
            {
                foreach (T document in documents)
                {
                    if (cancellationToken.IsCancellationRequested)
                        return false;

                    progress?.Invoke(string.Format(TzLocalization.Localize("ID_DOCSGRID_DELETE_DOC"), document.FileName));
                    if (!await DocumentService.DeleteDocument(document, cancellationToken))
                        return false;
                    deleted?.Invoke(document);
                }
                return true;
            }
            finally
            {
                progress?.Invoke(null);
            }
        }
        #endregion Public methods
    }
}
