using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PelvaTor;
using IxtaVik;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Messages.Accounting.Synchronization;

namespace AccountingSynchronization
{
    /// <summary>
    /// Ablauf der Kontensynchronisation (AccountingSynchronizationControl) mit dem Server: Datei lesen (ParseQuery, mit
    /// der Spaltenzuordnung des Geldkontos), Zuordnung ändern und speichern (SaveTemplateCommand), Vorschau
    /// (SyncPreviewQuery) und Buchen (SyncCommand). Die Buchungen zeigt das Vorschau-Gitter (IPostingsPreviewControl).
    /// </summary>
    public class SyncManager : IDisposable
    {
        #region Felder

        private readonly TzClient _client;
        private readonly IPostingsPreviewControl _previewControl;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        // Inhalt der zuletzt gelesenen Datei (Tabellen je Blatt) für die Spaltenzuordnung
        private DataSet _fileData;

        #endregion

        /// <param name="client">Verbindung zum Server (null im Designer)</param>
        /// <param name="previewControl">Gitter der Buchungen</param>
        public SyncManager(TzClient client, IPostingsPreviewControl previewControl)
        {
            _client = client;
            _previewControl = previewControl ?? throw new ArgumentNullException(nameof(previewControl));
        }

        #region Eigenschaften

        public SyncManagerMode Mode { get; set; } = SyncManagerMode.AccSync;

        /// <summary>Code des Geldkontos, dessen Bewegungen synchronisiert werden</summary>
        public string MoneyAccountCode { get; set; }

        /// <summary>Datei mit den Bewegungen (Excel, CSV)</summary>
        public string FilePath { get; set; }

        /// <summary>Buchen trotz Befunden der Vorschau</summary>
        public bool IgnoreErrors { get; set; }

        /// <summary>Spaltenzuordnung der Datei; null: der Server nimmt die gespeicherte des Geldkontos bzw. eine aus den Spaltenköpfen</summary>
        public Template Template { get; set; }

        /// <summary>Mandant, für den der Client am Server angemeldet ist</summary>
        private Guid ClientGuid
        {
            get { return ((DradaVel.IClientQueryManager)_client).ClientGUID; }
        }

        #endregion
        #region Datei und Zuordnung

        /// <summary>
        /// Liest die Datei mit dem Server. True, wenn die Zuordnung gültige Buchungen ergibt (sie stehen dann im Gitter,
        /// noch ungeprüft); false, wenn die Spalten zuzuordnen sind.
        /// </summary>
        public async Task<bool> LoadFile()
        {
            _fileData = null;
            if (_client == null || string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                return false;
            }

            ParsingResult result;
            try
            {
                var query = new ParseQuery
                {
                    AccountCode = MoneyAccountCode,
                    Template = Template,
                    FileName = Path.GetFileName(FilePath),
                    FileData = File.ReadAllBytes(FilePath)
                };
                result = await new ObbenixProxyClient(_client).Send(ClientGuid, query, _cancellation.Token);
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
                return false;
            }
            if (result == null)
            {
                return false;
            }

            Template = result.Template;
            _fileData = ReadDataSet(result.Dataset);

            IList<ParsedPosting> postings = result.Postings ?? new List<ParsedPosting>();
            if (Template == null || Template.TemplateColumns == null || Template.TemplateColumns.Length == 0 || !postings.Any(p => p.IsValid))
            {
                return false;
            }

            _previewControl.SetPostings(postings, MoneyAccountCode, _client);
            return true;
        }

        /// <summary>Zeigt den Inhalt der Datei zur Zuordnung der Spalten (liest sie, wenn nötig)</summary>
        public async Task FillData(IDataControl dataControl)
        {
            if (_fileData == null)
            {
                await LoadFile();
            }
            dataControl.FillData(this, _fileData);
        }

        /// <summary>Neue Zuordnung der Spalten (aus dem Zuordnungsgitter)</summary>
        public void RemapColumns(TemplateColumn[] templateColumns)
        {
            if (Template == null)
            {
                Template = new Template();
            }
            Template.TemplateColumns = templateColumns ?? new TemplateColumn[0];
        }

        /// <summary>Speichert die Zuordnung beim Geldkonto</summary>
        public async Task SaveTemplate()
        {
            if (_client == null || Template == null)
            {
                return;
            }
            try
            {
                await new ObbenixProxyClient(_client).Send(ClientGuid,
                    new SaveTemplateCommand { AccountCode = MoneyAccountCode, Template = Template }, _cancellation.Token);
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
            }
        }

        private static DataSet ReadDataSet(string xml)
        {
            DataSet ds = new DataSet();
            if (!string.IsNullOrEmpty(xml))
            {
                using (StringReader reader = new StringReader(xml))
                {
                    ds.ReadXml(reader, XmlReadMode.ReadSchema);
                }
            }
            return ds;
        }

        #endregion
        #region Vorschau und Buchen

        /// <summary>Lässt die Buchungen des Gitters vom Server prüfen und zeigt das Ergebnis</summary>
        public async Task SyncPreview()
        {
            if (_client == null)
            {
                return;
            }
            var query = new SyncPreviewQuery { MoneyAccountCode = MoneyAccountCode, Postings = _previewControl.GetPostings().ToList() };
            try
            {
                IList<SynchronizationPosting> result = await new ObbenixProxyClient(_client).Send(ClientGuid, query, _cancellation.Token);
                if (result != null)
                {
                    _previewControl.SetPostings(result, MoneyAccountCode, _client);
                }
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
            }
        }

        /// <summary>Bucht die Buchungen des Gitters; true, wenn der Server gebucht hat</summary>
        public async Task<bool> Sync()
        {
            List<ParsedPosting> postings = _previewControl.GetPostings().ToList();
            if (_client == null || postings.Count == 0)
            {
                return false;
            }
            var command = new SyncCommand { MoneyAccountCode = MoneyAccountCode, Postings = postings, IgnoreErrors = IgnoreErrors };
            try
            {
                return await new ObbenixProxyClient(_client).Send(ClientGuid, command, _cancellation.Token);
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
                return false;
            }
        }

        /// <summary>Zeigt schon geprüfte Buchungen (aus einem CAMT-Auszug)</summary>
        public void SetSyncPostings(IList<SynchronizationPosting> postings)
        {
            _previewControl.SetPostings(postings ?? new SynchronizationPosting[0], MoneyAccountCode, _client);
        }

        /// <summary>MWST-Codes neu laden (anderes Geschäftsjahr, andere MWST-Periode)</summary>
        public void RefreshVat()
        {
            if (_client != null)
            {
                _previewControl.VatCodes = LoadVatCodes(_client);
            }
        }

        #endregion
        #region Listen

        /// <summary>Konten des Mandanten zur Wahl (Spalten code, name)</summary>
        internal static DataTable LoadAccounts(TzClient client)
        {
            DataTable table = new DataTable("Account");
            table.Columns.Add("code", typeof(string));
            table.Columns.Add("name", typeof(string));
            foreach (DradaVel.Account account in client.Accounts.OrderBy(a => a.Code))
            {
                table.Rows.Add(account.Code, account.Name);
            }
            return table;
        }

        /// <summary>MWST-Codes der aktuellen MWST-Periode zur Wahl (Spalten code, rate)</summary>
        internal static DataTable LoadVatCodes(TzClient client)
        {
            DataTable table = new DataTable("VAT");
            table.Columns.Add("code", typeof(string));
            table.Columns.Add("rate", typeof(decimal));
            foreach (DradaVel.VAT vat in client.VATCodes.OrderBy(v => v.Code))
            {
                table.Rows.Add(vat.Code, vat.Rate);
            }
            return table;
        }

        #endregion

        public void Dispose()
        {
            _cancellation.Cancel();
            _cancellation.Dispose();
        }
    }
}
