using System;
using System.Data;
using System.Threading;
using Obbenix.Core.Migration.Abstractions;
using IxtaVik;
using TelbeNix;
using IClientQueryManager = DradaVel.IClientQueryManager;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Schreibt die Tabellen eines migrierten Sage-Mandanten über den Import des Servers in Obbenix (wie TzFormImport:
    /// TzCommand.UpdateData mit den Tabellen und den Einstellungen "ImportSettings"): als neuen Mandanten in der
    /// gewählten Datenablage (mit den Vorgaben des Vorlage-Mandanten) oder in den offenen Mandanten.
    /// </summary>
    public class Importer
    {
        private readonly IClientQueryManager _netClient;
        private readonly IView _view;
        private readonly IProgressor _progressor;
        private readonly Guid _templateClientGuid;
        private readonly bool _isNewClient;
        private readonly string _dbID;
        private readonly string _dbName;

        /// <param name="netClient">Verbindung zum Server</param>
        /// <param name="view">Protokoll der Migration</param>
        /// <param name="progressor">Fortschrittsanzeige</param>
        /// <param name="templateClientGuid">Vorlage-Mandant, dessen Vorgaben ein neuer Mandant erhält</param>
        /// <param name="isNewClient">true: neuer Mandant; false: in den offenen Mandanten</param>
        /// <param name="dbID">Datenablage eines neuen Mandanten ("Datenbank(Instanz)"; leer: die des Servers)</param>
        /// <param name="dbName">Name der Quelle (Sage-Mandant) für Protokoll und Anzeige</param>
        public Importer(IClientQueryManager netClient, IView view, IProgressor progressor, Guid templateClientGuid, bool isNewClient, string dbID, string dbName)
        {
            _netClient = netClient;
            _view = view;
            _progressor = progressor;
            _templateClientGuid = templateClientGuid;
            _isNewClient = isNewClient;
            _dbID = dbID;
            _dbName = dbName;
        }

        /// <summary>
        /// Importiert die Tabellen (leere werden nicht geschickt). Fehler und das Fehlerprotokoll des Servers kommen ins
        /// Protokoll der Migration.
        /// </summary>
        /// <returns>true, wenn der Server den Import ausgeführt hat</returns>
        public bool Import(DataSet dataSet, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            string caption = TzLocalization.Localize("ID_SAGE_MIGRATION");

            TzImportSettings settings = new TzImportSettings();
            settings.ImportKind = _isNewClient ? TzImportKind.NewClient : TzImportKind.CUSTOM;
            settings.TableFilter = _isNewClient ? TzTypesSettings.DefaultTableFilter : TzTypesSettings.DefaultTableFilter ^ TzTable.Client;
            settings.TemplateClientGuid = _templateClientGuid;
            settings.DBStorage = _isNewClient ? _dbID ?? string.Empty : string.Empty;
            settings.ImportClient = _dbName;
            settings.CodePage = 65001;
            settings.isMigration = true;
            settings.withConfirmation = false;
            settings.ignoreErrors = false;

            for (int i = 0; i < dataSet.Tables.Count; )
            {
                if (dataSet.Tables[i].Rows.Count == 0)
                    dataSet.Tables.RemoveAt(i);
                else
                    i++;
            }
            if (dataSet.Tables.Contains("ImportSettings"))
                dataSet.Tables.Remove("ImportSettings");
            dataSet.Tables.Add(TzConfigManager.Serialize(settings, "ImportSettings"));

            _progressor.Value = 50;
            _progressor.CustomText = _dbName;
            using (TzQuery query = new TzQuery(null, TzCommand.UpdateData))
            {
                query.DS = dataSet;
                query.UseMemory = false;
                using (TzQuery answer = _netClient.ProcessQuery(query, false))
                {
                    if (answer.DS.Tables.Contains("ErrorProtocol"))
                    {
                        TzErrorProtocol protocol = new TzErrorProtocol(TzTable.Client);
                        protocol.RefreshFromTable(answer.DS.Tables["ErrorProtocol"]);
                        foreach (TzErrorItem item in protocol)
                            _view.ShowWarning(caption, item.ErrorMessage + " [" + item.ItemInfo + "]");
                    }
                    if (answer.Result != TzCommandError.OK)
                    {
                        string errCaption, message, description;
                        answer.GetErrorMessage(out errCaption, out message, out description);
                        _view.ShowError(caption, string.IsNullOrEmpty(description) || description == message ? message : message + " " + description);
                        return false;
                    }
                }
            }
            _progressor.Value = 100;

            // Ein neuer Mandant ist am Server jetzt der offene (TzDataManager.Import): die Liste der Mandanten neu laden
            if (_isNewClient)
                _netClient.LoadClients();
            return true;
        }
    }
}
