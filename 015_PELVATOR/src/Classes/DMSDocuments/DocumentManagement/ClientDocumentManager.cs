using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RenvaVex;
using IxtaVik;
using TelbeNix;

namespace PelvaTor.Classes.DMSDocuments.DocumentManagement
{
    /// <summary>
    /// Dokumentablage des angemeldeten Mandanten beim Server: Liste (CMD_FILE_MANAGER_GET_CLIENT_DOCUMENTS),
    /// Herunterladen (CMD_FILE_MANAGER_GET_DOCUMENT), Ablegen und Ändern (CMD_FILE_MANAGER_SAVE_CLIENT_FILE),
    /// Löschen (CMD_FILE_MANAGER_DELETE_DOCUMENT).
    /// </summary>
    public class ClientDocumentManager : IDocumentManager<ClientDocumentInfo, IDMSClientFileSettings>
    {
        #region Fields
        private const string FILE_SETTINGS = "fileSettings";
        private const string DOCUMENT_FILE = "documentFile";
        private readonly TzClient _netClient;
        #endregion Fields

        #region Constructor
        public ClientDocumentManager(TzClient netClient)
        {
            _netClient = netClient ?? throw new ArgumentNullException(nameof(netClient));
        }
        #endregion Constructor

        #region Public methods
        public async Task<IEnumerable<ClientDocumentInfo>> LoadDocuments(IWin32Window owner, CancellationToken cancellationToken)
        {
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_GET_CLIENT_DOCUMENTS))
            {
                DataTable table = sendQuery.DS.Tables.Add("Settings");
                table.Columns.Add("clientName", typeof(string));
                table.Rows.Add(_netClient.ClientName);

                using (TzQuery answer = await _netClient.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    if (!CheckAnswer(answer, owner, cancellationToken))
                        return null;

                    List<ClientDocumentInfo> documents = new List<ClientDocumentInfo>();
                    DataTable dtDocs = answer.DS.Tables["Client"];
                    if (dtDocs != null)
                    {
                        foreach (DataRow row in dtDocs.Rows)
                            documents.Add(CreateDocument(row));
                    }
                    return documents;
                }
            }
        }

        public async Task<string> DownloadDocument(ClientDocumentInfo document, string filePath, IWin32Window owner, CancellationToken cancellationToken)
        {
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_GET_DOCUMENT))
            {
                DataTable table = sendQuery.DS.Tables.Add("FileSettings");
                table.Columns.Add("clientName", typeof(string));
                table.Columns.Add(FILE_SETTINGS, typeof(string));
                table.Rows.Add(_netClient.ClientName, Settings.Serialize<ISettings>(document.FileSettings));

                using (TzQuery answer = await _netClient.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    if (!CheckAnswer(answer, owner, cancellationToken))
                        return null;

                    // der Server schickt die Datei gepackt (eine Datei im Zip)
                    TzQueryAttachment attachment = answer.Attachments[DOCUMENT_FILE];
                    if (attachment == null)
                        return null;
                    try
                    {
                        return TzUtils.UnZipFile(attachment.filePath, filePath, true);
                    }
                    finally
                    {
                        TzUtils.DeleteFile(attachment.filePath, false);
                    }
                }
            }
        }

        public async Task<ClientDocumentInfo> UploadDocument(string filePath, ClientDocumentInfo document, IWin32Window owner, CancellationToken cancellationToken)
        {
            string zipPath = TzTypesSettings.GetTempFileFullPath(Path.GetFileName(filePath) + ".zip", true);
            TzUtils.ZipFile(TzZipCompression.Default, filePath, zipPath);

            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_SAVE_CLIENT_FILE))
            {
                AddClientTable(sendQuery, Path.GetFileName(filePath), document.IsMandate);

                TzQueryAttachment attach = new TzQueryAttachment(DOCUMENT_FILE, zipPath, false);
                attach.removable = true;
                sendQuery.Attachments.Add(attach);

                return await SaveDocument(sendQuery, owner, cancellationToken);
            }
        }

        public async Task<bool> UpdateDocument(ClientDocumentInfo document, ClientDocumentInfo newDocument, IWin32Window owner, CancellationToken cancellationToken)
        {
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_SAVE_CLIENT_FILE))
            {
                AddClientTable(sendQuery, newDocument.FileName, newDocument.IsMandate);

                // die Datei liegt schon in der Ablage: der Server ändert nur ihre Angaben
                DataTable table = sendQuery.DS.Tables.Add("FileSettings");
                table.Columns.Add(FILE_SETTINGS, typeof(string));
                table.Rows.Add(Settings.Serialize<ISettings>(newDocument.FileSettings ?? document.FileSettings));

                return await SaveDocument(sendQuery, owner, cancellationToken) != null;
            }
        }

        public async Task<bool> DeleteDocument(ClientDocumentInfo document, IWin32Window owner, CancellationToken cancellationToken)
        {
            using (TzQuery sendQuery = new TzQuery(this, TzCommand.CMD_FILE_MANAGER_DELETE_DOCUMENT))
            {
                DataTable table = sendQuery.DS.Tables.Add("FileSettings");
                table.Columns.Add("clientName", typeof(string));
                table.Columns.Add(FILE_SETTINGS, typeof(string));
                table.Rows.Add(_netClient.ClientName, Settings.Serialize<ISettings>(document.FileSettings));

                using (TzQuery answer = await _netClient.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
                {
                    return CheckAnswer(answer, owner, cancellationToken);
                }
            }
        }
        #endregion Public methods

        #region Private methods
        private void AddClientTable(TzQuery sendQuery, string fileName, bool isMandate)
        {
            DataTable table = sendQuery.DS.Tables.Add("Client");
            table.Columns.Add("clientName", typeof(string));
            table.Columns.Add("fileName", typeof(string));
            table.Columns.Add("isMandate", typeof(bool));
            table.Rows.Add(_netClient.ClientName, fileName, isMandate);
        }

        /// <summary>Schickt CMD_FILE_MANAGER_SAVE_CLIENT_FILE; der Server antwortet mit der Zeile des abgelegten Dokuments.</summary>
        private async Task<ClientDocumentInfo> SaveDocument(TzQuery sendQuery, IWin32Window owner, CancellationToken cancellationToken)
        {
            using (TzQuery answer = await _netClient.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
            {
                if (!CheckAnswer(answer, owner, cancellationToken))
                    return null;

                DataTable dtDoc = answer.DS.Tables["Client"];
                if (dtDoc == null || dtDoc.Rows.Count == 0)
                    return null;
                return CreateDocument(dtDoc.Rows[0]);
            }
        }

        private static bool CheckAnswer(TzQuery answer, IWin32Window owner, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
                return false;
            if (answer.Result != TzCommandError.e_0_OK)
            {
                answer.ShowMessage(owner);
                return false;
            }
            return true;
        }

        /// <summary>Dokument aus einer Zeile der Dokumentliste: fileSettings sind die Ablage-Einstellungen, alle übrigen Spalten die Metadaten.</summary>
        private static ClientDocumentInfo CreateDocument(DataRow row)
        {
            ClientDocumentInfo document = new ClientDocumentInfo();
            document.FileSettings = Settings.Deserialize<ISettings>(row[FILE_SETTINGS].ToString()) as IDMSClientFileSettings;
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.ColumnName == FILE_SETTINGS)
                    continue;
                document.Metadata[column.ColumnName] = row.IsNull(column) ? string.Empty : row[column].ToString();
            }
            if (document.FileSettings != null)
                document.IsMandate = document.FileSettings.IsMandate;
            return document;
        }
        #endregion Private methods
    }
}
