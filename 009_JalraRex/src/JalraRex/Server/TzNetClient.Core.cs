using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Kern des Server-Clients: Sitzung (Anmeldung, Mandant, Geschäftsjahr), Ein- und Ausgabedaten eines Befehls,
    /// Verteilung der Befehle (TzCommand) auf die bll*-Handler und Versand der Antworten.
    /// Die Verbindung selbst (TCP/TLS) hält TcpNetClient; ein interner Client (ohne Netz) verarbeitet Anfragen
    /// direkt über ProcessQuery.
    /// </summary>
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region Befehlstabelle

        /// <summary>
        /// Die Befehle und ihre Handler; ein Befehl ohne Eintrag wird mit UnknownCommand beantwortet
        /// </summary>
        static readonly Dictionary<TzCommand, Func<TzNetClient, TzCommandError>> commandTable = new Dictionary<TzCommand, Func<TzNetClient, TzCommandError>>
        {
            // Anmeldung (SQL/TzNetClient.cs)
            { TzCommand.CMD_GLOBAL_LOGIN, c => c.bllLogin() },
            { TzCommand.CMD_GLOBAL_LOGOUT, c => c.bllLogout() },
            { TzCommand.CMD_GLOBAL_RECONNECT, c => c.bllReconnect() },
            { TzCommand.CMD_GLOBAL_GENERATE_PASSKEY, c => c.bllGeneratePasskey() },
            // globaler Mandant, Geschäftsjahr, MWST-Periode, Rechte einer Gruppe (JalraRex/Server/TzNetClient.Global.cs)
            { TzCommand.CMD_GLOBAL_CLIENTS_GET, c => c.bllGetGlobalClients() },
            { TzCommand.CMD_GLOBAL_CLIENT_SET, c => c.bllSetGlobalClient() },
            { TzCommand.CMD_GLOBAL_FISCALYEAR_SET, c => c.bllSetGlobalFiscalYear() },
            { TzCommand.CMD_GLOBAL_VATPERIOD_SET, c => c.bllSetGlobalVatPeriod() },
            { TzCommand.CMD_GLOBAL_SAR_GET, c => c.bllGetSaR() },
            { TzCommand.CMD_GLOBAL_SAR_SET, c => c.bllSetSaR() },
            // Mandantenliste (slib/bll/Client/CTZNetClient.ClientList.cs)
            { TzCommand.CMD_CLIENTS_GET, c => c.bllGetClientList() },
            // Benutzer eines Mandanten (slib/bll/Client/CTZNetClient.cs)
            { TzCommand.CMD_CLIENT_GET_ASSIGNED_USERS, c => c.bllGetAssignedUsers() },
            // Zustand des Servers
            { TzCommand.CMD_SYSTEM_SERVER_STATE_GET, c => c.bllGetState() },
            // Benutzer (slib/TzNetClient.Users.cs)
            { TzCommand.CMD_USER_ACCOUNT_DELETE, c => c.bllDeleteUserAccount() },
            { TzCommand.CMD_USER_GROUP_DELETE, c => c.bllDeleteUserGroup() },
            { TzCommand.CMD_GLOBAL_USER_CONFIG_SAVE, c => c.bllSaveUserConfig() },
            { TzCommand.CMD_USER_SET_CERTIFICATE, c => c.bllSetUserCertificate() },
            { TzCommand.CMD_USER_GET_CERTIFICATE, c => c.bllGetUserCertificate() },
            // Zertifikate der Instanz: Liste, Server und REST-Server lesen/setzen, importieren (013 TzFormMain, 029 TzFormServerSettings
            // über 030 ServerCertificateManager; JalraRex/TZ/TZSLib/TzNetClient.Certificates.cs)
            { TzCommand.CMD_GLOBAL_GET_CERTIFICATES, c => c.GetCertificateList() },
            { TzCommand.CMD_GLOBAL_GET_CERTIFICATE, c => c.GetCertificate() },
            { TzCommand.CMD_GLOBAL_SET_CERTIFICATE, c => c.SetCertificate() },
            { TzCommand.CMD_GLOBAL_IMPORT_CERTIFICATE, c => c.ImportCertificate() },
            { TzCommand.CMD_GLOBAL_GET_REST_CERTIFICATE, c => c.GetRestCertificate() },
            { TzCommand.CMD_GLOBAL_SET_REST_CERTIFICATE, c => c.SetRestCertificate() },
            // Parteien des globalen Mandanten (JalraRex/Server/TzNetClient.Parties.cs)
            { TzCommand.CMD_PARTY_SAVE, c => c.bllSaveParty() },
            { TzCommand.CMD_PARTY_GET, c => c.bllGetParty() },
            { TzCommand.CMD_PARTY_FIND, c => c.bllFindParty() },
            // BizBus: Parteien mit Rolle und Kartendaten
            { TzCommand.CMD_PARTY_GET_DETAIL, c => c.bllGetPartyDetail() },
            { TzCommand.CMD_PARTIES_GET, c => c.bllGetParties() },
            // Client-APIs: Kontenplan-Baum mit Salden für LoadCOATree (JalraRex/CoaTreeViewManager.Tree.cs)
            { TzCommand.CMD_COA_TREEVIEWS_GET_TREE, c => c.bllGetCOATree() },
            // Befehle der Bildschirme von 015 PelvaTor ohne gebauten Handler: Kontenplan-Baum einer Ansicht
            // (JalraRex/CoaTreeViewManager.View.cs)
            { TzCommand.CMD_COA_TREEVIEWS_GET, c => c.bllGetCOATreeView() },
            // 015 Kontenplan-Ansichten: Ansicht anlegen oder umbenennen (JalraRex/CoaTreeViewManager.ViewSave.cs)
            { TzCommand.CMD_COA_VIEW_SAVE, c => c.bllSaveCOAView() },
            // Hauptbuch und Kontenplan: Kontenpläne, Ansichten und Kontenbereiche der Kontenplan-Seite (JalraRex/CoaTreeViewManager.List.cs)
            { TzCommand.CMD_COA_LIST_GET, c => c.bllGetCOAList() },
            { TzCommand.CMD_COA_TREEITEM_NEW, c => c.bllNewCOATreeItem() },
            // COA: ein Eintrag des Kontenplan-Baums für Eigenschaften und Vorschau (JalraRex/CoaTreeViewManager.ItemGet.cs)
            { TzCommand.CMD_COA_TREEITEM_GET, c => c.bllGetCOATreeItem() },
            // COA: einen Eintrag des Kontenplan-Baums aus dem Eigenschaften-Fenster speichern (JalraRex/CoaTreeViewManager.ItemSave.cs)
            { TzCommand.CMD_COA_TREEITEM_SAVE, c => c.bllSaveCOATreeItem() },
            // COA: Angaben eines Kontos für Kopie und Spiegel (JalraRex/CoaTreeViewManager.AccountInfo.cs)
            { TzCommand.CMD_COA_ACCOUNTINFO_GET, c => c.bllGetCOAAccountInfo() },
            // Kontenplan-Migration: Migrationsdatei des COAMigrationTool anwenden (JalraRex/CoaTreeViewManager.Migration.cs)
            { TzCommand.CMD_COA_MIGRATION, c => c.bllCoaMigration() },
            // HRM2-Export des Kontenplans (015 TzCOATree "Export HRM2"; PellaRexService/PellaRexService/Platform/TzNetClient.cs)
            { TzCommand.CMD_COA_EXPORT_HRM2_PREPARE, c => c.bllCoaExportHRM2Prepare() },
            { TzCommand.CMD_COA_EXPORT_HRM2, c => c.bllCoaExportHRM2() },
            // Kontenplan-Baum: Eintrag verschieben und geöffnete Gruppen speichern (JalraRex/CoaTreeViewManager.Move.cs, .State.cs)
            { TzCommand.CMD_COA_TREEVIEW_MOVE, c => c.bllMoveCOATreeView() },
            { TzCommand.CMD_COA_TREEVIEW_STATE, c => c.bllStateCOATreeView() },
            // COA: Eintrag des Kontenplan-Baums löschen (JalraRex/CoaTreeViewManager.ItemDelete.cs)
            { TzCommand.CMD_COA_TREEITEM_DELETE, c => c.bllDeleteCOATreeItem() },
            // COA: Anfangsbestände eines Kontenbereichs lesen und speichern (JalraRex/CoaTreeViewManager.StartBalance.cs)
            { TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_GET, c => c.GetAccountStartingBalance() },
            { TzCommand.CMD_COA_ACCOUNT_STARTING_BALANCE_SAVE, c => c.SaveAccountStartingBalance() },
            // COA: Zählermodus des Kontenplan-Baums, Einträge eines Zählers lesen und setzen (JalraRex/CoaTreeViewManager.Counter.cs)
            { TzCommand.CMD_COA_COUNTER_DETAILS_GET, c => c.bllGetCOACounter() },
            { TzCommand.CMD_COA_COUNTER_DETAIL_SET, c => c.bllSetCOACounter() },
            // COA: Kontenplan, Ansicht und Kontenbereich löschen (JalraRex/Server/TzNetClient.COADelete.cs)
            { TzCommand.CMD_COA_DELETE, c => c.bllDeleteCOA() },
            { TzCommand.CMD_COA_VIEW_DELETE, c => c.bllDeleteCoaView() },
            { TzCommand.CMD_COA_ACCOUNTAREA_DELETE, c => c.bllDeleteAccountArea() },
            // MWST-Periode: Assistent, speichern, löschen (TransactionModuleDataVAT/OnMDVatCommon.Period.cs)
            { TzCommand.CMD_MD_VATPERIOD_GET, c => OnMDVatCommon.OnMDVatPeriod.bllWizard(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_VATPERIOD_SAVE, c => OnMDVatCommon.OnMDVatPeriod.bllSave(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_VATPERIOD_DELETE, c => OnMDVatCommon.OnMDVatPeriod.bllDelete(c) },
            // Benutzerprofil lesen und ändern (Code/SttLib/TzNetClient.cs)
            { TzCommand.CMD_USER_GET_PROFILE, c => c.bllGetProfile() },
            { TzCommand.CMD_USER_CHANGE_PROFILE, c => c.bllChangeProfile() },
            // eigene Einstellungen einer Anwendung je Benutzer (024 TzClientManager Save/Get/Delete/GetUserCustomSettings(List);
            // Code/SttLib/TzNetClient.cs, gebaut, ohne Eintrag)
            { TzCommand.CMD_USER_SAVE_CUSTOM_SETTINGS, c => c.bllSaveUserCustomSettings() },
            { TzCommand.CMD_USER_GET_CUSTOM_SETTINGS, c => c.bllGetUserCustomSettings() },
            { TzCommand.CMD_USER_GET_CUSTOM_SETTINGS_LIST, c => c.bllGetUserCustomSettingsList() },
            { TzCommand.CMD_USER_DELETE_CUSTOM_SETTINGS, c => c.bllDeleteUserCustomSettings() },
            // Buchungen (JalraRex/OnAT.SaveTransaction.cs, Import über TzTransactionManager)
            { TzCommand.CMD_TRANSACTION_SAVE, c => OnAT.bllSaveTransaction(c) },
            // Belege lesen und löschen (OnAT: slib/SLIB_NET/OnLnc/OAT.Transactions.cs, slib/JalraRex/OnATAdd.DeleteTransaction.cs): CMD_TRANSACTION_GET ist auch MD_TRX_Transaction_SELECT und GetTransactionByGuid
            { TzCommand.CMD_TRANSACTION_GET, c => OnAT.bllGetTransaction(c) },
            { TzCommand.CMD_TRANSACTIONS_LOAD, c => OnAT.bllLoadTransactions(c) },
            { TzCommand.CMD_TRANSACTIONS_GET, c => OnAT.bllGetTransactions(c) },
            { TzCommand.CMD_TRANSACTION_FIND, c => OnAT.bllFindTransaction(c) },
            { TzCommand.CMD_TRANSACTION_DELETE, c => OnAT.bllDeleteTransaction(c) },
            // GL: gelöschte Belege endgültig entfernen (015 TzFormDeleteTransaction; PIT.SLIB/OnAT.CommitDeleted.cs)
            { TzCommand.CMD_COMMIT_DELETED_TRANSACTION_PREPARE, c => OnAT.bllPrepareCommitDeleteTransaction(c) },
            { TzCommand.CMD_COMMIT_DELETED_TRANSACTION, c => OnAT.bllCommitDeleteTransaction(c) },
            // Buchungsvorlagen (JalraRex/OnAT_TemplateReversion.Templates.cs)
            { TzCommand.CMD_TEMPLATE_GET, c => OnAT.bllOnGetTemplate(c) },
            { TzCommand.CMD_TEMPLATE_GET_LIST, c => OnAT.bllOnGetTemplateList(c) },
            { TzCommand.CMD_TEMPLATE_SAVE, c => OnAT.bllOnSaveTemplate(c) },
            { TzCommand.CMD_TEMPLATE_DELETE, c => OnAT.bllOnDeleteTemplate(c) },
            // Wiederkehrende Buchungen: lesen und löschen (slib/SLIB/lib/Functions/RecurrentTransaction/OnRecurrentTransaction.Commands.cs)
            { TzCommand.CMD_RECURRENT_TRANSACTION_GET, c => OnRecurrentTransaction.GetRecurrentTransaction(c) },
            { TzCommand.CMD_RECURRENT_TRANSACTION_DELETE, c => OnRecurrentTransaction.Delete(c) },
            // Datenansichten (AppCommon/BASE/TzDBDataViewManager.cs, Export: .Export.cs) und die Geschäftsjahre des Mandanten (TzNetClient.FYList.cs)
            { TzCommand.CMD_DATAVIEW_GET, c => TzDBDataViewManager.bllGet(c) },
            { TzCommand.CMD_DATAVIEW_SAVE, c => TzDBDataViewManager.bllOnSave(c) },
            { TzCommand.CMD_DATAVIEW_DELETE, c => TzDBDataViewManager.bllOnDelete(c) },
            { TzCommand.CMD_DATAVIEW_EXPORT, c => TzDBDataViewManager.Export(c) },
            { TzCommand.CMD_FISCALYEAR_LOAD, c => c.bllGetFYList() },
            // Geschäftsjahre: Assistent, neues Jahr, Eigenschaften (obbenix-core/SLIB/FiscalYear/TzNetClient.FiscalYear.cs),
            // speichern und löschen (TzNetClient.FiscalYear.Save.cs)
            { TzCommand.CMD_FISCALYEAR_WIZARD, c => c.bllFYWizard() },
            { TzCommand.CMD_FISCALYEAR_NEW, c => c.bllNewFY() },
            { TzCommand.CMD_FISCALYEAR_SAVE, c => c.bllSaveFY() },
            { TzCommand.CMD_FISCALYEAR_DELETE, c => c.bllDeleteFY() },
            { TzCommand.CMD_FISCALYEAR_GET, c => c.bllGetFY() },
            // Geschäftsjahre archivieren (015 Seite Geschäftsjahre ▸ Archive; SrvNetLib/TzNetClient_Components.cs)
            { TzCommand.CMD_FISCALYEAR_ARCHIVE, c => c.Archive() },
            // Stammdaten (OnMD*)
            { TzCommand.CMD_MD_COUNTRIES_GET, c => OnMDCountry.bllGetCountries(c) },
            { TzCommand.CMD_MD_COUNTRY_SAVE, c => OnMDCountry.bllSaveCountries(c) },
            { TzCommand.CMD_MD_COUNTRY_DELETE, c => OnMDCountry.bllDeleteCountry(c) },
            { TzCommand.CMD_MD_CURRENCY_RATE_GET, c => OnMDCurrencyRate.bllGet(c) },
            { TzCommand.CMD_MD_CURRENCY_RATE_SAVE, c => OnMDCurrencyRate.bllSave(c) },
            { TzCommand.CMD_MD_CURRENCY_RATE_DELETE, c => OnMDCurrencyRate.bllDelete(c) },
            // Kurssynchronisation (Automatisierung SyncCurrencyAction, 015 TzFormSyncCurrency)
            { TzCommand.CMD_MD_CURRENCY_RATE_SYNCHRONIZE, c => OnMDCurrencyRate.bllSynchronize(c) },
            { TzCommand.CMD_MD_DEPRECIATIONS_GET, c => OnMDDepreciation.bllGet(c) },
            { TzCommand.CMD_MD_DEPRECIATION_SAVE, c => OnMDDepreciation.bllSave(c) },
            { TzCommand.CMD_MD_DEPRECIATION_DELETE, c => OnMDDepreciation.bllDelete(c) },
            { TzCommand.CMD_MD_INTERESTS_GET, c => OnMDInterestCommon.OnMDInterest.bllGet(c) },
            { TzCommand.CMD_MD_INTEREST_SAVE, c => OnMDInterestCommon.OnMDInterest.bllSave(c) },
            { TzCommand.CMD_MD_INTEREST_DELETE, c => OnMDInterestCommon.OnMDInterest.bllDelete(c) },
            { TzCommand.CMD_MD_INTERESTRATES_GET, c => OnMDInterestCommon.OnMDInterestRate.bllGet(c) },
            { TzCommand.CMD_MD_INTERESTRATE_SAVE, c => OnMDInterestCommon.OnMDInterestRate.bllSave(c) },
            { TzCommand.CMD_MD_INTERESTRATE_DELETE, c => OnMDInterestCommon.OnMDInterestRate.bllDelete(c) },
            { TzCommand.CMD_MD_LANGUAGES_GET, c => OnMDLanguage.bllGet(c) },
            { TzCommand.CMD_MD_LANGUAGE_SAVE, c => OnMDLanguage.bllSave(c) },
            { TzCommand.CMD_MD_LANGUAGE_DELETE, c => OnMDLanguage.bllDelete(c) },
            { TzCommand.CMD_MD_NUMRANGES_GET, c => OnMDNumRange.bllGet(c) },
            { TzCommand.CMD_MD_NUMRANGE_SAVE, c => OnMDNumRange.bllSave(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_NUMRANGE_DELETE, c => OnMDNumRange.bllDelete(c) },
            { TzCommand.CMD_MD_NUMRANGES_GET_BY_DATE, c => OnMDNumRange.bllGetByDate(c) },
            { TzCommand.CMD_MD_PARTNERS_GET, c => OnMDPartner.bllGet(c) },
            { TzCommand.CMD_MD_PARTNER_SAVE, c => OnMDPartner.bllSave(c) },
            { TzCommand.CMD_MD_PARTNER_DELETE, c => OnMDPartner.bllDelete(c) },
            { TzCommand.CMD_MD_PAYTERMS_GET, c => OnMDPayTermCommon.OnMDPayTerm.bllGet(c) },
            { TzCommand.CMD_MD_PAYTERM_SAVE, c => OnMDPayTermCommon.OnMDPayTerm.bllSave(c) },
            { TzCommand.CMD_MD_PAYTERM_SAVE_FULL, c => OnMDPayTermCommon.OnMDPayTerm.bllSaveFullPayertm(c) },
            { TzCommand.CMD_MD_PAYTERM_DELETE, c => OnMDPayTermCommon.OnMDPayTerm.bllDelete(c) },
            { TzCommand.CMD_MD_PAYTERM_BY_CLIENTFID_GET, c => OnMDPayTermCommon.OnMDPayTerm.bllGetByClientID(c) },
            { TzCommand.CMD_MD_PAYTERMDETAILS_GET, c => OnMDPayTermCommon.OnMDPayTermDet.bllGet(c) },
            { TzCommand.CMD_MD_PAYTERMDETAIL_SAVE, c => OnMDPayTermCommon.OnMDPayTermDet.bllSave(c) },
            { TzCommand.CMD_MD_PAYTERMDETAIL_DELETE, c => OnMDPayTermCommon.OnMDPayTermDet.bllDelete(c) },
            { TzCommand.CMD_MD_PAYTYPES_GET, c => OnMDPayType.bllGet(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_REMINDERFEES_GET, c => OnMDReminderFee.bllGet(c) },
            { TzCommand.CMD_MD_REMINDERFEE_SAVE, c => OnMDReminderFee.bllSave(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_REMINDERFEE_DELETE, c => OnMDReminderFee.bllDelete(c, c.ds_in, c.ds_out) },
            { TzCommand.CMD_MD_ZIPCODES_GET, c => OnMDZipCode.bllGet(c) },
            { TzCommand.CMD_MD_ZIPCODE_SAVE, c => OnMDZipCode.bllSave(c) },
            { TzCommand.CMD_MD_ZIPCODE_DELETE, c => OnMDZipCode.bllDelete(c) },
            // Obbenix.Core: Befehle und Abfragen an den Mediator (Server/TzNetClient.Mediator.cs)
            { TzCommand.CMD_SEND_MEDIATOR_COMMAND, c => c.bllSendMediatorMessage() },
            { TzCommand.CMD_SEND_MEDIATOR_QUERY, c => c.bllSendMediatorMessage() },
            // Buchhaltung: Mandanten und Geschäftsjahre (JalraRex/Server/TzNetClient.NewClient.cs)
            { TzCommand.CMD_CLIENT_NEW, c => c.bllNewClient() },
            // Buchhaltung: Benutzer und Gruppen speichern (Code/SttLib/TzNetClient.UserSave.cs)
            { TzCommand.CMD_USER_ACCOUNT_SAVE, c => c.bllSaveUserAccount() },
            { TzCommand.CMD_USER_GROUP_SAVE, c => c.bllSaveUserGroup() },
            // Agent und CLib: verbundene Benutzer (JalraRex/Server/TzNetClient.ConnectedUsers.cs)
            { TzCommand.CMD_SYSTEM_GET_OBBENIX_USERS, c => c.bllGetObbenixUsers() },
            { TzCommand.CMD_SYSTEM_SEND_MESSAGE_TO_USERS, c => c.bllSendMessageToUsers() },
            { TzCommand.CMD_SYSTEM_KICK_USERS, c => c.bllKickUsers() },
            // Agent und CLib: Benutzer- und Gruppenliste (JalraRex/Server/TzNetClient.UserList.cs)
            { TzCommand.CMD_USERS_GET, c => c.bllGetUserList() },
            { TzCommand.CMD_USERS_GROUPS_GET, c => c.GetUserGroups() },
            // Agent: Sicherung der Datenbanken (JalraRex/Server/TzNetClient.Backup.cs)
            { TzCommand.CMD_SYSTEM_DB_BACKUP_BATCH, c => c.bllDBBackupBatch() },
            // Agent: Wiederherstellung der Datenbanken (JalraRex/Server/TzNetClient.Restore.cs)
            { TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH, c => c.bllDBRestoreBatch() },
            // Agent: Sicherungen je Datenbank für die Wiederherstellung (JalraRex/Server/TzNetClient.RestorePrepare.cs)
            { TzCommand.CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE, c => c.bllDBRestorePrepare() },
            // Sicherung und Wiederherstellung einer Datenbank (026 TzFormDBBackup, TzFormDBRestore) (JalraRex/Server/TzNetClient.DBBackupRestore.cs)
            { TzCommand.CMD_SYSTEM_DB_BACKUP, c => c.bllDBBackup() },
            { TzCommand.CMD_SYSTEM_DB_RESTORE, c => c.bllDBRestore() },
            // Lizenz des Servers und Firmenlizenzen (030 TzControlLicenseInfo, 026 LicenseManagementControl) (JalraRex/Server/TzNetClient.License.cs)
            { TzCommand.CMD_LICENSE_INFO_GET, c => c.bllGetLicenseInfo() },
            { TzCommand.CMD_COMPANY_LICENSE_GET, c => c.bllGetCompanyLicenseInfo() },
            // Firmenlizenz speichern/umbenennen und löschen (026 LicenseManagementControl) (JalraRex/Server/TzNetClient.License.cs)
            { TzCommand.SetCompanyLicense, c => c.bllSetCompanyLicense() },
            { TzCommand.CMD_COMPANY_LICENSE_REMOVE, c => c.bllDeleteCompanyLicense() },
            // Lizenz aktualisieren und Notfallcode (030 TzUtils.LicenseUpdate, LicenseEmergency; JalraRex/Server/TzNetClient.License.cs,
            // SetEmergencyCode aus JalraRex/TZ/TZSLib/TzNetClient.cs); Berichtssprache des Benutzers im Mandanten setzen (024 ClientSAPIWrp
            // SetRepLanguage; IxteRio.ObbenixC.TelbeNix/TzReportsManager.Languages.cs aus TzReportsManager.cs)
            { TzCommand.CMD_LICENSE_INFO_SET, c => c.bllSetLicenseInfo() },
            { TzCommand.CMD_LICENSE_EMERGENCY_SET, c => c.SetEmergencyCode() },
            { TzCommand.CMD_REPORT_LANGUAGE_SET_DEFAULT, c => TzReportsManager.bllSetCurrentReportLanguage(c) },
            // Aktualisierung des Clients: Versionsliste und Setup-Datei des Servers (026 UpdateWindow, FenvaVikFileProvider) (ObbeNix_DLL/OnDocuments/OnUpdate.cs)
            { TzCommand.EnumUpdatesVersions, c => OnUpdate.GetVersionList(c) },
            { TzCommand.UpdateFileCopy, c => OnUpdate.GetSetupFile(c) },
            // Agent: Einstellungen der Instanz und Instanzen des Servers (TzNetClient.Core.cs, Server/TzNetClient.AgentInstances.cs)
            { TzCommand.CMD_SYSTEM_GET_SERVER_SETTINGS, c => c.bllGetServerSettings() },
            { TzCommand.CMD_SYSTEM_GET_OBBENIX_INSTANCES, c => c.bllGetObbenixInstances() },
            // Agent: Protokolldateien des Servers für die Protokollseite (JalraRex/Classes/TzNetClient.Logs.cs)
            { TzCommand.CMD_GLOBAL_GET_LOGS, c => c.GetLogList() },
            { TzCommand.CMD_GLOBAL_GET_LOG_ARCHIVES, c => c.GetLogArchives() },
            { TzCommand.CMD_GLOBAL_GET_LOG_CONTENT, c => c.GetLogContent() },
            { TzCommand.CMD_GLOBAL_CLEAR_LOG, c => c.ClearLog() },
            // Buchhaltung: Projekte (Kostenstellen) speichern (slib/bll/Client/CTZNetClient.CostCenter.cs)
            { TzCommand.CMD_PROJECT_SET, c => c.bllSaveProject() },
            // Projekte lesen und löschen (015 TzCOANavPane; slib/bll/Client/CTZNetClient.CostCenter.cs)
            { TzCommand.CMD_PROJECT_GET, c => c.bllGetProjectList() },
            { TzCommand.CMD_PROJECT_DELETE, c => c.bllDeleteProject() },
            // Kontenplan: Kontenliste mit Salden (TZNETCLIENT/TzNetClientAccountFunctions.Core.cs)
            { TzCommand.CMD_COA_ACCOUNTS_GET, c => c.bllGetAccounts() },
            // Kontenplan: neues Konto (TZNETCLIENT/TzNetClientAccountFunctions.NewAccount.cs), Kostenstellen speichern und lesen (slib/bll/Client/CTZNetClient.CostCenter.cs)
            { TzCommand.CMD_ACCOUNT_NEW, c => c.bllNewAccount() },
            { TzCommand.CMD_CC_TREEITEM_SAVE, c => c.bllSaveCostCenter() },
            { TzCommand.CMD_CC_TREEITEM_GET, c => c.GetCostCenterList() },
            // Kostenstellen: Baum und Auswahlliste lesen, Eintrag löschen, verschieben und neu anlegen (015 CCTreeView, CostCenterButtonEdit; slib/bll/Client/CTZNetClient.CostCenter.cs)
            { TzCommand.CMD_CC_TREEITEMS_GET, c => c.GetCostCenterList() },
            { TzCommand.CMD_COSTCENTERS_GET, c => c.GetCostCenterList() },
            { TzCommand.CMD_CC_TREEITEM_DELETE, c => c.bllDeleteCostCenter() },
            { TzCommand.CMD_CC_TREEITEM_MOVE, c => c.bllMoveCostCenter() },
            { TzCommand.CMD_CC_TREEITEM_NEW, c => c.bllNewCostCenter() },
            // Beträge und Budget einer Kostenstelle je Konto (024 GetCCAmounts; TZNETCLIENT/TzNetClientAccountFunctions.CCAmounts.cs)
            { TzCommand.CMD_CC_AMOUNTS_GET, c => c.bllGetCCAmounts() },
            // Kontenplan: Kontenplan und Kontenbereich eines Mandanten speichern (JalraRex/Server/TzNetClient.COASave.cs)
            { TzCommand.CMD_COA_SAVE, c => c.bllSaveCOA() },
            { TzCommand.CMD_COA_ACCOUNTAREA_SAVE, c => c.bllSaveAccountArea() },
            // Stammdaten: MWST-Codes (JalraRex/Modules/Transactions/TransactionModuleData/TransactionModuleDataVAT/OnMDVat.cs)
            { TzCommand.CMD_MD_VATCODES_GET, c => OnMDVatCommon.OnMDVat.bllGet(c) },
            { TzCommand.CMD_MD_VATCODE_SAVE, c => OnMDVatCommon.OnMDVat.bllSave(c) },
            { TzCommand.CMD_MD_VATCODE_DELETE, c => OnMDVatCommon.OnMDVat.bllDelete(c) },
            { TzCommand.CMD_MD_VATCODES_BY_CLIENTFID_GET, c => OnMDVatCommon.OnMDVat.bllGetByClientID(c) },
            { TzCommand.CMD_MD_VAT_GET_ALL_RATES, c => OnMDVatCommon.OnMDVat.bllGetAllRates(c) },
            // MWST-Prüfung: die MWST-Daten des Mandanten durch die Prüfungen des Imports (015 TzFormImportProtocol, VerifyVAT)
            { TzCommand.CMD_MD_VAT_VERIFY, c => OnMDVatCommon.OnMDVat.bllVATVerify(c) },
            // Stammdaten: Währungen mit Tageskursen (JALRAREX_Net/OnMDCurrency.cs)
            { TzCommand.CMD_MD_CURRENCIES_GET, c => OnMDCurrency.bllGet(c) },
            // Stammdaten: Währung speichern/löschen (JALRAREX_Net/OnMDCurrency.cs), "als Standard setzen" (JALRAREX_Net/OnMDDefault.cs)
            { TzCommand.CMD_MD_CURRENCY_SAVE, c => OnMDCurrency.bllSave(c) },
            { TzCommand.CMD_MD_CURRENCY_DELETE, c => OnMDCurrency.bllDelete(c) },
            { TzCommand.CMD_MD_DEFAULT_SAVE, c => OnMDDefault.bllSave(c) },
            // Berichte: Druck über List & Label als Anhang, MWST-Abrechnung als XML (IxteRio.ObbenixC.TelbeNix/TzReportsManager.Print.cs)
            { TzCommand.CMD_REPORT_EXPORT_FILE, c => TzReportsManager.ExportReportFile(c) },
            { TzCommand.CMD_REPORT_GET_VAT_REPORT_XML, c => TzReportsManager.GetVatReportXml(c) },
            // Berichte: Liste, Bericht mit Daten, gespeicherter Filter (IxteRio.ObbenixC.TelbeNix/TzReportsManager.ReportList.cs, .Print.cs)
            { TzCommand.CMD_REPORTS_GET, c => TzReportsManager.GetReportList(c) },
            { TzCommand.CMD_REPORT_GET, c => TzReportsManager.GetReport(c) },
            { TzCommand.CMD_REPORT_SETTINGS_GET, c => TzReportsManager.GetReportFilter(c) },
            { TzCommand.CMD_REPORT_SETTINGS_SET, c => TzReportsManager.SaveReportFilter(c) },
            { TzCommand.CMD_REPORT_COLLECTIONS_GET, c => TzReportsManager.GetReportCollections(c) },
            // Berichtssammlungen: Einträge lesen, speichern, löschen (015 TzReportCollectionListView;
            // IxteRio.ObbenixC.TelbeNix/TzReportsManager.Collections.cs)
            { TzCommand.CMD_REPORT_COLLECTION_GET, c => TzReportsManager.GetReportCollection(c) },
            { TzCommand.CMD_REPORT_COLLECTION_SAVE, c => TzReportsManager.SaveReportCollection(c) },
            { TzCommand.CMD_REPORT_COLLECTION_DELETE, c => TzReportsManager.DeleteReportCollection(c) },
            // Typ und isShowProperties eines Berichts (015 TzReportLink.Go, Berichtsknopf der Schnellstartleiste;
            // IxteRio.ObbenixC.TelbeNix/TzReportsManager.Attributes.cs)
            { TzCommand.CMD_REPORT_ATTRIBUTES_GET, c => TzReportsManager.GetReportAttributes(c) },
            // Zahlungsaufträge: Auftrag aus Zahlungsläufen speichern und als Datei (pain.001) zurückgeben (015
            // FormPaymentOrder), Statusmeldung der Bank (pain.002, 015 FormBankCommunicator sendet 5832), Zustand setzen,
            // Auftrag löschen (015 TzPaymentOrderDVManager) (JalraRex/OnPayment.PaymentOrders.cs, DataBase/Code/OnPayment.Order.cs)
            { TzCommand.CMD_PAYMENT_ORDER_SAVE, c => OnPayment.SaveAndGeneratePaymentOrder(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_PAYMENTORDER_SYNC, c => OnPayment.SyncPaymentOrder(c) },
            { TzCommand.CMD_PAYMENTORDER_SET_STATE, c => OnPayment.SetOrderState(c) },
            { TzCommand.CMD_PAYMENTORDER_DELETE, c => OnPayment.DeletePaymentOrder(c) },
            // Zahlungsläufe eines geschriebenen Zahlungsauftrags als gesendet markieren (015 FormPaymentOrder;
            // JalraRex/OnPayment.SetIsSent.cs aus JalraRex/OnPayment.ConfirmPaymentRuns.cs)
            { TzCommand.CMD_PAYMENT_SET_IS_SENT, c => OnPayment.SetIsSent(c) },
            // Payments: Listen der Zahlungsaufträge (015 TzPaymentOrderDVManager, TzFormPaymentOrder) und der manuellen Zahlungen (015 TzManualPaymentDVManager)
            { TzCommand.CMD_PAYMENTORDER_GET_LIST, c => OnPayment.bllGetPaymentOrders(c) },
            // Zahlungsaufträge: ein Auftrag mit den Zahlungsläufen seiner Rolle für sein Fenster (015 FormPaymentOrder)
            { TzCommand.CMD_PAYMENTORDER_GET, c => OnPayment.bllGetPaymentOrder(c) },
            { TzCommand.CMD_PAYMENTS_GET, c => OnPayment.bllGetManualPayments(c) },
            // Mahnungen: Mahnlauf speichern, Liste, löschen, gedruckt, Mahntexte (SystemConfig/SLIBCore/OnReminder.cs)
            { TzCommand.CMD_REMINDER_SAVE, c => OnReminder.SaveReminder(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_REMINDERS_GET, c => OnReminder.GetList(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_REMINDER_DELETE, c => OnReminder.DeleteReminder(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_REMINDER_SET_ISPRINTED, c => OnReminder.SetIsPrinted(c) },
            { TzCommand.CMD_REMINDER_MESSAGE_SAVE, c => OnReminder.SaveMessage(c) },
            { TzCommand.CMD_REMINDER_MESSAGE_COPY, c => OnReminder.CopyMessage(c) },
            // Rechnungen: speichern (024 TzClientManager.SaveInvoice), Kreditorenrechnung aus einem QR-Beleg
            // (024 SaveQrBillInvoice) (JalraRex/OnInvoice.SaveInvoice.cs, Common/JalraRex/TzOnInvoice.QrBill.cs)
            { TzCommand.CMD_INVOICE_SAVE, c => OnInvoice.bllSaveInvoice(c) },
            { TzCommand.CMD_INVOICE_CREATE_FROM_QRBILL, c => OnInvoice.CreateFromQrBill(c) },
            // Automatisierung: Aufgaben der Instanz (JalraRex/Server/TzNetClient.Automation.cs, TzServer.Automation)
            { TzCommand.AUTOMATION_GET_TASKS, c => c.bllAutomationGetTasks() },
            { TzCommand.AUTOMATION_SAVE_TASK, c => c.bllAutomationSaveTask() },
            { TzCommand.AUTOMATION_DELETE_TASKS, c => c.bllAutomationDeleteTasks() },
            { TzCommand.AUTOMATION_START_TASK, c => c.bllAutomationStartTask() },
            { TzCommand.AUTOMATION_ABORT_TASK, c => c.bllAutomationAbortTask() },
            // Client-Vorgaben (015 TzFormJoker): Default-Texte mit Jokern lesen und speichern (JalraRex/Auth/OnDefaultText.cs)
            { TzCommand.CMD_JOKERS_GET, c => OnDefaultText.bllGet(c) },
            { TzCommand.CMD_JOKERS_SAVE, c => OnDefaultText.bllSave(c) },
            // Automatisierung: Protokoll und Daten der Aufgaben-Masken (JalraRex/Server/TzNetClient.Automation.cs)
            { TzCommand.CMD_AUTOMATION_GET_LOG, c => c.bllAutomationGetLog() },
            { TzCommand.GET_CLIENTS_AND_OTHER_DATA, c => c.bllGetClientsAndOtherData() },
            // Agent: Server starten/anhalten, SQL-Konsole, Protokoll des Servers; nur für den Systembenutzer des Agenten
            // (JalraRex/TZ/TZSLib/TzNetClient.SetState.cs, JalraRex/Commands/TzNetClientImpl/TzNetClientCommands.Agent.cs)
            { TzCommand.CMD_SYSTEM_SERVER_STATE_SET, c => c.IsSysLogin ? c.bllSetState() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.ExecuteSqlQuery, c => c.IsSysLogin ? c.bllExecuteSqlQuery() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.GetCommandLog, c => c.IsSysLogin ? c.bllViewServerLog() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.GetLogDirectory, c => c.IsSysLogin ? c.ViewServerLogDir() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: Fehlerprotokoll des Servers ansehen und leeren, Protokoll leeren; nur für den Systembenutzer des Agenten
            // (JalraRex/Commands/TzNetClientImpl/TzNetClientCommands.Agent.cs)
            { TzCommand.GetErrorLog, c => c.IsSysLogin ? c.bllViewServerErrorLog() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.ClearErrorLog, c => c.IsSysLogin ? c.bllClearServerErrorLog() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.ClearCommandLog, c => c.IsSysLogin ? c.bllClearServerLog() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_GET_SQL_DATABASES, c => c.IsSysLogin ? c.bllGetSqlDatabases() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: Einstellungen der Instanz speichern; nur für den Systembenutzer des Agenten
            // (Obbenix_Utilities/net/TzNetClient.ServerSettings.cs, JalraRex/Classes/TzNetClient.ActivateDB.cs)
            { TzCommand.CMD_SYSTEM_SET_SERVER_SETTINGS, c => c.IsSysLogin ? c.bllSetServerSettings() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: Instanzen anlegen, ändern, entfernen, starten, anhalten; nur für den Systembenutzer des Agenten
            // (JalraRex/Commands/TzNetClientImpl/TzNetClientCommands.Instances.cs)
            { TzCommand.CMD_SYSTEM_CHECK_OBBENIX_INSTANCE_NAME, c => c.IsSysLogin ? c.bllCheckObbenixInstanceName() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_NEW_OBBENIX_INSTANCE, c => c.IsSysLogin ? c.bllNewObbenixInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_EDIT_OBBENIX_INSTANCE, c => c.IsSysLogin ? c.bllEditObbenixInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_REMOVE_OBBENIX_INSTANCE, c => c.IsSysLogin ? c.bllRemoveObbenixInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_START_OBBENIX_INSTANCE, c => c.IsSysLogin ? c.bllStartObbenixInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_STOP_OBBENIX_INSTANCE, c => c.IsSysLogin ? c.bllStopObbenixInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: Datenbank anlegen und prüfen, Archivpfad ändern; nur für den Systembenutzer des Agenten
            // (Obbenix_Utilities/net/TzNetClient.DBCreate.cs, TZ_SLIB/TzNetClient.CheckDatabase.cs, TzNetClientCommands.ArchivePath.cs)
            { TzCommand.CMD_SYSTEM_DB_CREATE, c => c.IsSysLogin ? c.bllDBCreate() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_CHECK_DB, c => c.IsSysLogin ? c.bllCheckDatabase() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Start des Servers: SQL-Instanzen und Datenbanken prüfen, je in einem Kind-Client (TZ_SLIB/TzNetClient.InitServerInstance.cs)
            { TzCommand.CMD_SYSTEM_INIT_SERVER_INSTANCE, c => c.IsSysLogin ? c.bllInitServerInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_CHECK_SQL_INSTANCE, c => c.IsSysLogin ? c.bllCheckSqlInstance() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_SET_ARCHIVE_PATH, c => c.IsSysLogin ? c.bllSetArchivePath() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: SQL-Instanzen, Passwort des Systemlogins, BizBus an-/abmelden, Mandanten für die Migration; nur für den
            // Systembenutzer des Agenten (belvedex/WscCALIB/TzNetClient.SqlDatabases.cs, Obbenix_Utilities/net/TzNetClient.SysPassword.cs,
            // JalraRex/Server/TzNetClient.BizBus.cs, TZ_SLIB/TzNetClient.DBMigration.cs); Vorbereitung der Sicherung (026 TzFormDBBackup,
            // Obbenix_Utilities/net/TzNetClient.BackupPrepare.cs)
            { TzCommand.CMD_SYSTEM_GET_SQL_INSTANCES, c => c.IsSysLogin ? c.bllGetSqlInstances() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_SET_PASSWORD, c => c.IsSysLogin ? c.bllSetPassword() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_BIZBUS_REGISTER, c => c.IsSysLogin ? c.bllBizBusRegister() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_BIZBUS_UNREGISTER, c => c.IsSysLogin ? c.bllBizBusUnregister() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_DB_MIGRATION_INIT, c => c.IsSysLogin ? c.bllDatabaseMigrationInit() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_DB_BACKUP_PREPARE, c => c.bllDBBackupPrepare() },
            // Agent: Migration eines Mandanten in eine andere Datenbank (013 TzFormDBClientMigration), nur für den
            // Systembenutzer (TZ_SLIB/TzNetClient.DBMigration.cs mit DeleteClient aus S_LIB/TzRemoteClient/TzNetClient.DeleteClient.cs)
            { TzCommand.CMD_SYSTEM_DB_MIGRATION, c => c.IsSysLogin ? c.bllDatabaseMigration() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Agent: Mandanten und Benutzer einer Datenbank, Reorganisieren und Verkleinern, Löschen (013 TzFormMain; JalraRex/Server/TzNetClient.DBLists.cs)
            { TzCommand.CMD_SYSTEM_DB_DELETE, c => c.IsSysLogin ? c.bllDBDelete() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_DB_CLIENTS, c => c.IsSysLogin ? c.bllGetDBClients() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_DB_USERS, c => c.IsSysLogin ? c.bllGetDBUsers() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            { TzCommand.CMD_SYSTEM_REINDEX_SHRINK_DB, c => c.IsSysLogin ? c.bllReindexShrinkDB() : TzCommandError.SECURITY_OPERATION_NOT_ALLOWED },
            // Automatisierung: Abmelden der Aufgaben-Liste (JalraRex/Server/TzNetClient.Automation.cs)
            { TzCommand.CMD_AUTOMATION_END, c => c.bllAutomationEnd() },
            // Importe: Tabellen eines Parsers in den Mandanten (015 TzFormImport, TzCommand.UpdateData) (JalraRex/Server/TzNetClient.ImportClient.cs)
            { TzCommand.CMD_CLIENT_IMPORT, c => c.bllImportClient() },
            // Importe: XML-Sicherung eines Mandanten, Mandantenlisten der Assistenten (026 TzXMLBackupWizard, TzXMLRestoreWizard) (JalraRex/Server/TzNetClient.XmlBackup.cs)
            { TzCommand.CMD_XML_BACKUP_WIZARD, c => c.bllXMLBackupWizard() },
            { TzCommand.CMD_XML_BACKUP, c => c.bllXMLBackup() },
            { TzCommand.CMD_XML_RESTORE_WIZARD, c => c.bllXMLRestoreWizard() },
            // Agent: XML-Wiederherstellung eines Mandanten (026 TzXMLRestoreWizard; bllXMLRestore aus JalraRex/TzNetClient.XmlBackupRestore.cs,
            // SafeReplaceClient aus JalraRex/TzNetClient.ClientImportExport.cs) (JalraRex/Server/TzNetClient.XmlBackup.cs)
            { TzCommand.CMD_XML_RESTORE, c => c.bllXMLRestore() },
            // Importe: Import- und Exportvorlagen der Menüs (015 TzClient.LoadImportExportSettings, EditTemplateSettings) (JalraRex/Server/TzNetClient.ImportTemplates.cs)
            { TzCommand.CMD_TEMPLATE_SETTINGS_GET, c => c.bllGetTemplateSettings() },
            { TzCommand.CMD_TEMPLATE_SETTINGS_SAVE, c => c.bllSaveTemplateSettings() },
            { TzCommand.CMD_TEMPLATE_SETTINGS_DELETE, c => c.bllDeleteTemplateSettings() },
            // Vorlagen: besitzerlose Importvorlagen reparieren (015 "Fix import templates")
            { TzCommand.CMD_TEMPLATE_SETTINGS_INVALID_GET, c => c.bllGetInvalidTemplateSettings() },
            { TzCommand.CMD_TEMPLATE_SETTINGS_INVALID_SAVE, c => c.bllSaveInvalidTemplateSettings() },
            // DMS: Dokumente der Buchungen, Rechnungen und des Mandanten im DMS des Mandanten
            // (JalraRex/OnTransaction_FileManager.cs); CMD_FILE_MANAGER_IMPORT_FILES und
            // CMD_FILE_MANAGER_DOWNLOAD_FILE haben denselben Wert (0x1BF3, zwei Bedeutungen): eingetragen mit der des Downloads (unten)
            { TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_FILE, c => OnTransactionFileManager.GetTransactionDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE, c => OnTransactionFileManager.LinkTransactionDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_DELETE_TRANSACTION_FILE, c => OnTransactionFileManager.DeleteTransactionDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_UPLOAD_TRANSACTION_FILE, c => OnTransactionFileManager.UploadTransactionDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_UPLOAD_INVOICE_FILE, c => OnTransactionFileManager.UploadInvoiceDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_SAVE_CLIENT_FILE, c => OnTransactionFileManager.LinkClientDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_CONFIG, c => OnTransactionFileManager.GetDMSConfig(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_DOCUMENT, c => OnTransactionFileManager.GetDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_DELETE_DOCUMENT, c => OnTransactionFileManager.DeleteDocument(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_TRANSACTION_DOCUMENTS, c => OnTransactionFileManager.GetTransactionDocuments(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_INVOICE_DOCUMENTS, c => OnTransactionFileManager.GetInvoiceDocuments(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_CLIENT_DOCUMENTS, c => OnTransactionFileManager.GetClientDocuments(c) },
            { TzCommand.CMD_FILE_MANAGER_GET_FILES_SETTINGS, c => OnTransactionFileManager.ConnectToDMS(c) },
            { TzCommand.CMD_FILE_MANAGER_EXPORT_DOCUMENTS, c => OnTransactionFileManager.ExportDocuments(c) },
            { TzCommand.CMD_FILE_MANAGER_SYNC_DOCUMENTS, c => OnTransactionFileManager.SyncDocuments(c) },
            { TzCommand.CMD_FILE_MANAGER_MIGRATE_FILES, c => OnTransactionFileManager.MigrateDocuments(c) },
            // Bericht der Druckaufgabe im DMS ablegen (009 PrintReportAction: SendReportsFile)
            { TzCommand.CMD_FILE_MANAGER_SAVE_REPORT_FILE, c => OnTransactionFileManager.LinkReportDocument(c) },
            // Mandanteneigenschaften (015 TzFormClientDetail): Daten eines Mandanten (slib/bll/Client/CTZNetClient.GetClient.cs)
            { TzCommand.CMD_CLIENT_GET, c => c.bllGetClient() },
            // Befehle der Bildschirme von 015 PelvaTor ohne Handler: Mahntexte lesen (015 TzFormReminder,
            // TzFormDefaults; SystemConfig/SLIBCore/OnReminder.Messages.cs)
            { TzCommand.CMD_REMINDER_MESSAGE_GET, c => OnReminder.GetMessages(c) },
            // Liste der Daueraufträge (015 TzStandingOrderDVManager; src/OnStandingOrder.cs)
            { TzCommand.CMD_STANDING_ORDER_GET_LIST, c => OnStandingOrder.GetList(c) },
            // Parteien löschen (015 PartyDVManager, 025 TzClientManager.DeleteParty; JalraRex/Server/TzNetClient.Parties.cs)
            { TzCommand.CMD_PARTY_DELETE, c => c.bllDeleteParty() },
            // Produkte eines Kreditors (015 TzFormPartyProduct; JalraRex/Server/TzNetClient.PartyProducts.cs)
            { TzCommand.CMD_PARTY_PARTYPRODUCTS_GET, c => c.bllGetPartyProducts() },
            { TzCommand.CMD_PARTY_PARTYPRODUCT_SAVE, c => c.bllSavePartyProduct() },
            { TzCommand.CMD_PARTY_PARTYPRODUCT_DELETE, c => c.bllDeletePartyProducts() },
            // Befehle der Bildschirme von 015 PelvaTor ohne Handler: Zahlungswege einer Partei für die
            // Rechnungsmaske (015 TzClient.GetPayMethods; JalraRex/OnPayMethod.Party.cs)
            { TzCommand.CMD_PAYMETHODS_GET, c => OnPayMethod.bllGetPayMethods(c) },
            // Zahlungsläufe bestätigen oder die Bestätigung zurücknehmen (015 TzClient.ConfirmPaymentRuns; JalraRex/OnPayment.Modify.cs)
            { TzCommand.CMD_PAYMENT_SET_MODIFY, c => OnPayment.Modify(c) },
            // Zahlungsläufe und manuelle Zahlungen löschen (015 TzPaymentRunDVManager, TzManualPaymentDVManager; JalraRex/OnPayment.Delete.cs)
            { TzCommand.CMD_PAYMENT_RUN_DELETE, c => OnPayment.Delete(c) },
            { TzCommand.CMD_MANUAL_PAYMENT_DELETE, c => OnPayment.Delete(c) },
            // Zahlung aus dem Auszug speichern (015 TzFormReconcilationPaymentRun, SaveReconciliationPayment; JalraRex/OnPayment.Save.cs)
            { TzCommand.CMD_MANUAL_PAYMENT_SAVE, c => OnPayment.SavePayment(c.ds_in, c.ds_out, c) },
            // ihre Rechnungen zu Referenz und Partei der Zeilen (FillPaymentRun_Detail; SLIB_MODULE/Paymtran.cs)
            { TzCommand.CMD_PAYMENT_RUN_PREPARE_DATA, c => OnPayment.PreparePaymentRunData(c) },
            // Rückbuchungen: Belege der Auswahl im Journal und ihre Stornobelege (015 TzGeneralLedgerNavPane, TzFormBackPostings;
            // JalraRex/OnAT_TemplateReversion.Reverse.cs)
            { TzCommand.CMD_TRANSACTION_REVERSE_GET, c => OnAT.bllGetReversedTransaction(c) },
            { TzCommand.CMD_TRANSACTION_REVERSE_SAVE, c => OnAT.bllReverseTransaction(c) },
            // Abgrenzung einer Rechnung als neuer Sammelbeleg (015 TzTransactionForm.SingleAccrualDialog; JalraRex/OnAT.Accrual.cs)
            { TzCommand.CMD_SINGLE_ACCRUAL, c => OnAT.bllSingleAccrual(c) },
            // Wiederkehrende Buchung speichern (015 TzRecurrentTransactionEditor; slib/SLIB/lib/Functions/RecurrentTransaction/OnRecurrentTransaction.Save.cs)
            { TzCommand.CMD_RECURRENT_TRANSACTION_SAVE, c => OnRecurrentTransaction.Save(c) },
            // GL: die gewählten wiederkehrenden Buchungen zum Erzeugen (015 TzClient.Recurrent, TzFormRecurrentTransactionCreate;
            // slib/SLIB/lib/Functions/RecurrentTransaction/OnRecurrentTransaction.CustomList.cs)
            { TzCommand.CMD_CUSTOM_RECURRENT_TRANSACTION, c => OnRecurrentTransaction.GetCustomList(c) },
            // Konsolidierung: die Mandanten der Konsolidierung (024 LoadConsolidatedClients liest Client, 015 TzGridConsolidation
            // ConsolidationClient), hinzufügen, entfernen, prüfen, Daten für den Lauf (PrivoRix/.../TransactionSQL_consolidation.Clients.cs)
            { TzCommand.CMD_CONSOLIDATION_GET_CLIENTS, c => { TzCommandError e = OnConsolidation.GetConsolidationClients(c); return e != TzCommandError.OK ? e : OnConsolidation.GetConsolidatedClientList(c); } },
            { TzCommand.CMD_CONSOLIDATION_ADD_CLIENT, c => OnConsolidation.AddConsolidatedClient(c) },
            { TzCommand.CMD_CONSOLIDATION_REMOVE_CLIENT, c => OnConsolidation.RemoveConsolidatedClient(c) },
            { TzCommand.CMD_CONSOLIDATION_GET_DATA, c => OnConsolidation.GetConsolidationData(c) },
            { TzCommand.CMD_CONSOLIDATION_GET_ERRORS, c => OnConsolidation.GetConsolidationClientError(c) },
            { TzCommand.CMD_CONSOLIDATION_GET_CLIENTS_LIST, c => OnConsolidation.GetConsolidatedClientList(c) },
            // Bewertung der Fremdwährungskonten: die gerechneten Belege speichern (015 TzFormValuationFCAccounts; JalraRex/OnAT.Valuation.cs)
            { TzCommand.Valuation, c => OnAT.bllSaveValuation(c) },
            // Bewertung der Fremdwährungskonten: die Konten mit Saldo, Kurs und Differenz lesen (015 TzValuationFCAccountsNavPane; JalraRex/OnAT.Valuation.cs)
            { TzCommand.ValuationGetFCAccounts, c => OnAT.GetValuationAccount(c) },
            // Bewertung der Fremdwährungskonten: Nummernkreise, Texte und freie Belegnummern der Belegmaske (015 TzFormValuationFCAccounts; JalraRex/OnAT.Valuation.cs)
            { TzCommand.GetValuation, c => OnAT.GetValuationData(c) },
            // GL: Salden neu berechnen (015 Extras ▸ Recalculate ▸ Recalculate Balances; JalraRex/OnAT.Recalculate.cs)
            { TzCommand.CMD_COA_ACCOUNT_BALANCE_RECALCULATE, c => OnAT.RecalculateCOABalances(c) },
            // GL: Saldovorträge der Bilanzkonten mit Nummernkreisen (015 Fiscal Year ▾ Backpost Balance CF, TzFormBackPostingsCF;
            // OBBENIX_Diary/ClientPlugin/OnAccountingTransaction.BalanceCF.cs)
            { TzCommand.CMD_GET_ACCOUNT_BALANCE_CF, c => OnAT.GetAccountBalanceCF(c) },
            // Saldo eines Kontos an einem Datum und Verbindung einer Buchung mit einem Eintrag des Bankauszugs (024
            // GetAccountBalanceByDate, LinkBankTransaction; OBBENIX_Diary/ClientPlugin/OnAccountingTransaction.CustomBalance.cs, .BankLink.cs)
            { TzCommand.CMD_GET_ACCOUNT_CUSTOM_BALANCE, c => OnAT.GetAccountCustomBalance(c) },
            { TzCommand.CMD_BANK_LINK_SET, c => OnAT.SetBankLink(c) },
            // GL: erzeugte wiederkehrende Buchungen speichern (015 TzFormRecurrentTransactionCreate; JalraRex/OnAT.Valuation.cs)
            { TzCommand.CMD_TRANSACTIONS_SAVE, c => OnAT.bllSaveTransactions(c) },
            // Geldseite des Hauptbuchs: Geldkonten und Perioden, Buchungen des Geldkontos (015 TzMoneyNavPane; JalraRex/OnAT.Money.cs)
            { TzCommand.CMD_MONEYINFO_GET, c => OnAT.bllGetMoneyInfo(c) },
            { TzCommand.CMD_MONEYVIEW_GET, c => OnAT.GetAccountStatement(c) },
            // Wartung, Neuberechnung: Fehlbuchungen der Bewertung und der MWST (015 TzClientUI, TzFormValuationWrongPostings; JalraRex/OnAT.WrongPostings.cs)
            { TzCommand.CMD_VALUATION_WRONG_POSTING_GET, c => OnAT.bllGetWrongValuationPostings(c) },
            { TzCommand.CMD_VALUATION_WRONG_POSTING_UPDATE, c => OnAT.bllUpdateWrongValuationPostings(c) },
            { TzCommand.CMD_VAT_WRONG_POSTING_GET, c => OnAT.bllGetWrongVatPostings(c) },
            { TzCommand.CMD_VAT_WRONG_POSTING_UPDATE, c => OnAT.bllUpdateWrongVatPostings(c) },
            { TzCommand.CMD_VAT_POSTING_PERCENT_UPDATE, c => OnAT.bllUpdateVatPostingsPercent(c) },
            // Hauptbuch, Seite "Bilanz": Kontenplan-Baum mit Betragsspalten, Standardspalten, Spalte speichern/löschen/lesen, Reihenfolge, Spalten aus einem Bericht (015 TzBalanceSheet; src/OnAT.2.COAGrid.cs)
            { TzCommand.CMD_GET_COA_GRID, c => OnAT.GetCOAGrid(c) },
            { TzCommand.CMD_CREATE_DEFAULT_COA_GRID_COLUMN, c => OnAT.CreateDefaultCOAGridColumn(c) },
            { TzCommand.CMD_ADD_COA_GRID_COLUMN, c => OnAT.AddCOAGridColumn(c) },
            { TzCommand.CMD_DELETE_COA_GRID_COLUMN, c => OnAT.DeleteCOAGridColumn(c) },
            { TzCommand.CMD_GET_COA_GRID_COLUMN, c => OnAT.GetCOAGridColumn(c) },
            { TzCommand.CMD_UPDATE_COA_GRID_COLUMNS_ORDER, c => OnAT.UpdateCOAGridColumnsOrder(c) },
            { TzCommand.CMD_COPY_COA_GRID_COLUMN_FROM_REPORT, c => OnAT.CopyCOAGridColumnFromReport(c) },
            // Kreditorenrechnungen und offene Posten: Liste der Rechnungen einer Ansicht (015 TzInvoiceNavPane,
            // TzPayablesInvoiceDVManager; JalraRex/OnInvoice.GetInvoices.cs)
            { TzCommand.CMD_INVOICES_GET, c => OnInvoice.bllGetInvoices(c) },
            // alle Rechnungen des Mandanten (024 TzClientManager.LoadInvoices; JalraRex/OnInvoice.LoadInvoices.cs)
            { TzCommand.CMD_INVOICES_LOAD, c => OnInvoice.bllLoadInvoices(c) },
            // Rechnung und Zahlung der Client-API und des BizBus: eine Rechnung über ID, Nummer oder Nummer des Absenders (024
            // TzClientManager.LoadInvoice, FindInvoice, FindFreeInvoices; mit "InvoiceFilter" BizBus InvoiceQueryMsgHandler;
            // JalraRex/code/BLL/OnInvoice.cs, JalraRex/OnInvoice.FindInvoice.cs aus TordaVo), eine Zahlung (024 LoadManualPayment) und
            // die Zahlungen eines Zeitraums (BizBus PaymentQueryMsgHandler), aus den Aufrufern geschrieben (JalraRex/OnPayment.Get.cs)
            { TzCommand.CMD_INVOICE_GET, c => OnInvoice.bllGetInvoice(c) },
            { TzCommand.CMD_INVOICE_FIND, c => OnInvoice.bllFindInvoice(c) },
            { TzCommand.CMD_INVOICE_FIND_FREE, c => OnInvoice.bllFindFreeInvoice(c) },
            { TzCommand.CMD_PAYMENT_GET, c => OnPayment.bllGetPayment(c) },
            { TzCommand.CMD_INVOICE_GET_PAYMENT_INFO, c => OnPayment.GetPayments(c) },
            // Rechnungen löschen (015 TzInvoiceDVManager.DeleteRows über 024 TzClientManager.DeleteInvoices; JalraRex/OnInvoice.DeleteInvoice.cs)
            { TzCommand.CMD_INVOICE_DELETE, c => OnInvoice.bllDeleteInvoice(c) },
            // Kreditorenrechnungen freigeben/Freigabe aufheben (015 TzPayablesInvoiceDVManager.Release; JalraRex/OnInvoice.Release.cs)
            { TzCommand.CMD_INVOICE_RELEASE, c => OnInvoice.bllReleaseInvoices(c) },
            // Rechnungen und ihre Parteien für den eigenen Export (015 TzInvoiceDVManager ▸ Export ▸ Custom Export; JalraRex/OnInvoice.CustomExport.cs)
            { TzCommand.CMD_INVOICE_GET_CUSTOM_EXPORT, c => OnInvoice.bllGetInvoicesForCustomExport(c) },
            // Buchungen einer Rechnung (015 TzGridInvoiceDetail: Vorschau der Rechnungslisten, Buchungen im Parteifenster; JalraRex/OnInvoice.Postings.cs)
            { TzCommand.CMD_PARTY_GET_INVOICES, c => OnInvoice.GetInvoicePostings(c) },
            // Kennzahlen und Rechnungen der Partei im Register "Details" des Parteifensters (015 TzFormParty.GetStatistics;
            // JalraRex/OnInvoice.PartyStatistics.cs, Kennzahlen wie CMD_COURSE_OF_BUSINESS_GET)
            { TzCommand.QuerySBUser, c => OnInvoice.GetPartyStatistics(c) },
            // Rechnungsbeträge und doppelte Rechnungsbuchungen neu berechnen: Auswahl und Schreiben (015 Menü Recalculate, Debug-Modus: mbi_ConvertInvoices_Click,
            // TzFormInvoiceConvert; JalraRex/OnInvoice.Recalculate.cs)
            { TzCommand.CMD_INVOICE_SELECT_FOR_RECALCULATION, c => OnInvoice.SelectRecalculationInvoices(c) },
            { TzCommand.CMD_INVOICE_RECALCULATE_AMOUNTS, c => OnInvoice.RecalculateInvoiceAmounts(c) },
            { TzCommand.CMD_INVOICE_SELECT_FOR_DUPLICATE_RECALCULATION, c => OnInvoice.SelectDuplicateRecalculationInvoices(c) },
            { TzCommand.CMD_INVOICE_RECALCULATE_DUPLICATE_AMOUNTS, c => OnInvoice.RecalculateDuplicateInvoiceAmounts(c) },
            // Zahlungslauf: offene Rechnungen für die Zahlungslauf-Maske (015 TzPaymentRunEditor,
            // TzInvoiceViewControl; JalraRex/OnInvoice.PaymentRun.cs aus TordaVo/.../OnInvoice.cs bllGetPaymentInvoiceList)
            { TzCommand.CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN, c => OnInvoice.bllGetInvoicesForPaymentRun(c) },
            // offene Rechnungen einer Partei für die manuelle Zahlung (015 TzManualPaymentEditor), derselbe Handler
            { TzCommand.CMD_PAYMENT_INVOICE_LIST_GET, c => OnInvoice.bllGetInvoicesForPaymentRun(c) },
            // Rechnungsliste (015 TzFormReminder ReadInvoiceList, TzFormReconcilationPaymentRun FillReconciliationInvoices: bllGetInvoiceList)
            { TzCommand.CMD_INVOICE_LIST_GET, c => OnInvoice.bllGetInvoicesForPaymentRun(c) },
            // ESR-Einstellungen des Mandanten für die ESR-Zahlungen (015 TzPaymentESREditor; JalraRex/OnPayment.Postings.cs, gebaut, ohne Eintrag)
            { TzCommand.CMD_ESR_DETAIL_GET, c => OnPayment.GetESRDetail(c) },
            // Vorgaben und ESR-Einstellungen speichern (015 TzFormDefaults ▸ OK sendet IsDefault und ClientConfig;
            // JalraRex/Auth/OnDefaultsManager.Save.cs aus OnDefaultsManager.cs)
            { TzCommand.CMD_ESR_DETAIL_SAVE, c => OnDefaultsManager.SaveDefaults(c) },
            // ESR-Datei der ESR-Zahlung (015 TzPaymentESREditor.SendESRQuery; JalraRex/OnPayment.ESR.cs)
            { TzCommand.CMD_PARSE_ESR, c => OnPayment.ParseESR(c.ds_in, c.ds_out, c) },
            // Geschäftsverlauf der Parteien (015 TzCourseOfBusinessNavPane; JalraRex/OnInvoice.CourseOfBusiness.cs aus
            // JalraRex/Customer/OnInvoice.CourseOfBusiness.cs)
            { TzCommand.CMD_COURSE_OF_BUSINESS_GET, c => OnInvoice.GetCourseOfBusiness(c) },
            // Mandanten-Assistent und Mandanteneigenschaften (015 TzClient.ClientProperties, 024 SaveClient):
            // Stammdaten des Mandanten speichern (JalraRex/Server/TzNetClient.SaveClient.cs)
            { TzCommand.CMD_CLIENT_SAVE, c => c.bllSaveClient() },
            // GL: Auszug einer Kostenstelle (015 TzGridCCStatement; slib/bll/Client/CTZNetClient.CostCenter.Statement.cs)
            { TzCommand.CMD_CC_STATEMENT_GET, c => c.bllGetCCStatement() },
            // GL: periodische Abgrenzung als wiederkehrende Buchung (015 TzTransactionForm.PeriodicalAccrualDialog; slib/SLIB/lib/Functions/RecurrentTransaction/OnRecurrentTransaction.Accrual.cs)
            { TzCommand.CMD_PERIODICAL_ACCRUAL, c => OnRecurrentTransaction.bllPeriodicalAccrual(c) },
            // GL: Massenänderung von Belegen speichern (015 TzFormMassChange; slib/SLIB_NET/OnLnc/OAT.MassChange.cs)
            { TzCommand.CMD_TRANSACTIONS_MASS_CHANGE_SAVE, c => OnAT.bllSaveMassChangedTransactions(c) },
            // Sage-Migration: SQL-Instanzen und Datenablagen eines neuen Mandanten (015 FormMigration,
            // TzCommand.SQLINSTANCES; slib/bll/Client/CTZNetClient.Storages.cs)
            { TzCommand.CMD_CLIENT_WIZARD, c => c.bllClientWizard() },
            // Vorgaben des Vorlage-Mandanten: Banken (015 BankRetreiver; JalraRex/TzNetClient.Banks.cs)
            { TzCommand.CMD_MD_BANKS_BY_CLIENTFID_GET, c => c.bllGetBanksByClientID() },
            // Consolidation: der Lauf, Salden der Mitglieder als Belege der Konsolidierung (015 TzFormConsolidationData;
            // PrivoRix/.../TransactionSQL_consolidation.Generate.cs)
            { TzCommand.CMD_CONSOLIDATION_GENERATE, c => OnConsolidation.GenerateConsolidationTransaction(c) },
            // Berichtsverwaltung: alle Berichtssprachen mit dem Standardsatz (-1) für die Druckaufgabe der
            // Automatisierung (026 RenvaVex.PrintReportSetup; IxteRio.ObbenixC.TelbeNix/TzReportsManager.cs GetReportLanguages)
            { TzCommand.CMD_REPORT_LANGUAGE_GET_ALL, c => TzReportsManager.GetReportLanguages(c, c.ds_out) },
            // Sprache der Excel-Vorlagen (015 Extras ▸ Excel Online-Tool, SqlOperMisc): die aktuelle Berichtssprache des Benutzers
            // (IxteRio.ObbenixC.TelbeNix/TzReportsManager.cs GetCurrentReportLanguage)
            { TzCommand.CMD_REPORT_LANGUAGE_CURRENT_GET, c => TzReportsManager.GetCurrentReportLanguage(c) },
            // Admin: Abgleich der Banken mit dem Bankenstamm, Mandanten zur Auswahl und Abgleich (015 mbi_SynchronizeBanks_Click;
            // JalraRex/TzNetClient.BankSync.cs, Server/Banking/TzBankSynchronizer.cs)
            { TzCommand.CMD_MD_BANK_SYNCHRONIZE, c => c.bllSynchronizeBanks() },
            // Mandanteneigenschaften: Hash des Masterpassworts der Bankverbindungen (015 TzHashStorage; JalraRex/Server/TzNetClient.MasterHash.cs)
            { TzCommand.CMD_GET_MASTER_HASH, c => c.bllGetMasterHash() },
            { TzCommand.CMD_SAVE_MASTER_HASH, c => c.bllSaveMasterHash() },
            // Mandanteneigenschaften: Bankverbindungen des Mandanten (015 BankCommunicator; secureNetworking/OnBankConnectionSettings.cs)
            { TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_GET, c => BankConnectionSettings.bllGetBankConnectionSettings(c) },
            { TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_SAVE, c => BankConnectionSettings.bllSaveBankConnectionSettings(c) },
            { TzCommand.CMD_MD_BANK_CONNECTION_SETTINGS_DELETE, c => BankConnectionSettings.bllDeleteBankConnectionSettings(c) },
            // Mandanten löschen, kopieren, prüfen (015 Mandantenliste und Menü Mandant; JalraRex/Server/TzNetClient.ClientDelete.cs),
            // Server in den Demo-Modus schalten (015 Menü Datei; JalraRex/Server/TzNetClient.ServerMode.cs)
            { TzCommand.CMD_CLIENT_DELETE, c => c.bllDeleteClient() },
            { TzCommand.CMD_CLIENT_CLONE, c => c.bllCloneClient() },
            { TzCommand.CMD_CLIENT_VERIFY, c => c.bllVerifyClient() },
            { TzCommand.CMD_SYSTEM_SET_SERVER_MODE, c => c.bllSetServerMode() },
            // Budget: Budgets, Budget mit Perioden, Eigenschaften, speichern, Beträge, löschen, Konten, Import
            // (015 TzBudgetNavPane, TzFormBudgetProperties, TzFormBudgetImport; program/src/model/sharedSource/csharp/OnBudget.cs)
            { TzCommand.CMD_BUDGETS_GET, c => OnBudget.GetList(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_GET, c => OnBudget.Get(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_PROPERTIES_GET, c => OnBudget.GetBudgetProperties(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_SET, c => OnBudget.SaveBudget(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_AMOUNT_SET, c => OnBudget.SaveAmount(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_DELETE, c => OnBudget.DeleteBudget(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_ACCOUNT_DELETE, c => OnBudget.DeleteAccount(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_COST_CENTER_DELETE, c => OnBudget.DeleteCostCenter(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_ACCOUNTS_GET, c => OnBudget.GetBudgetAccount(c.ds_in, c.ds_out, c) },
            { TzCommand.CMD_BUDGET_IMPORT, c => OnBudget.ImportBudget(c) },
            // Mobile Geräte der Lizenz: Liste und Abmelden über den Lizenzdienst (015 TzFormMobileUsers;
            // JalraRex/TZ/TZSLib/TzNetClient.MobileUsers.cs)
            { TzCommand.CMD_LICENSE_MOBILE_USERS_GET, c => c.GetMobileUsers() },
            { TzCommand.CMD_LICENSE_MOBILE_DEVICE_REMOVE, c => c.RemoveMobileDevice() },
            // Debitor und Kreditor einer Partei speichern und löschen (015 TzFormParty, PartyButtonEdit;
            // JalraRex/Server/TzNetClient.PartyRoles.cs, Zahlungswege wie OnPayMethod.SavePayMethods)
            { TzCommand.CMD_PARTY_DEBTOR_SAVE, c => c.bllSavePartyRole(TzPersonRole.DebtorPerson) },
            { TzCommand.CMD_PARTY_DEBTOR_DELETE, c => c.bllDeletePartyRole(TzPersonRole.DebtorPerson) },
            { TzCommand.CMD_PARTY_CREDITOR_SAVE, c => c.bllSavePartyRole(TzPersonRole.CreditorPerson) },
            { TzCommand.CMD_PARTY_CREDITOR_DELETE, c => c.bllDeletePartyRole(TzPersonRole.CreditorPerson) },
            // Vorschau der Seite Party Address (015 PartyDVManager) und Orte einer Postleitzahl (015 TzFormParty; JalraRex/Server/TzNetClient.PartyInfo.cs)
            { TzCommand.CMD_PARTY_GET_PARTY_INFO, c => c.bllGetPartyInfo() },
            { TzCommand.CMD_PA_CITY_GET, c => c.bllGetCitiesByZip() },
            // Vorgaben des Mandanten (015 Mandant ▸ Set Defaults, TzFormDefaults; JalraRex/Auth/OnDefaultsManager.Get.cs)
            // und automatische Texte: Liste, anlegen, löschen, in andere Mandanten kopieren (015 TzFormDefaults, AutoTextReplacer;
            // secureNetworking/OnAutoText.cs)
            { TzCommand.CMD_DEFAULTS_GET, c => OnDefaultsManager.GetDefaults(c) },
            { TzCommand.CMD_AUTOTEXT_GET_LIST, c => OnAutoText.GetList(c) },
            { TzCommand.CMD_AUTOTEXT_SAVE, c => OnAutoText.Save(c) },
            { TzCommand.CMD_AUTOTEXT_DELETE, c => OnAutoText.Delete(c) },
            { TzCommand.CMD_AUTOTEXT_COPY_TO, c => OnAutoText.CopyTo(c) },
            // Banken und Bankkonten der Stammdaten (015 TzBankDVManager, TzBankAccountDVManager, BankAccountsLoader;
            // JalraRex/TzNetClient.BankList.cs)
            { TzCommand.CMD_MD_BANKS_GET, c => c.bllGetBanks() },
            { TzCommand.CMD_MD_BANK_SAVE, c => c.bllSaveBank() },
            { TzCommand.CMD_MD_BANK_DELETE, c => c.bllDeleteBank() },
            { TzCommand.CMD_MD_BANKACCOUNTS_GET, c => c.bllGetBankAccounts() },
            // Bankkonto löschen (028 IxvaLia BankAccountController; JalraRex/TzNetClient.BankAccountDelete.cs)
            { TzCommand.CMD_MD_BANKACCOUNT_DELETE, c => c.bllDeleteBankAccount() },
            { TzCommand.CMD_MD_BANK_ACCOUNT_PUBLIC_SETTINGS_SAVE, c => c.SavePublicSettings() },
            // ISO-Codes der Stammdaten prüfen, gefragt beim Öffnen der Seiten Land und Sprache (015 TzCountryDVManager;
            // obbenix-core/SLIB/FiscalYear/TzNetClient.ControlISO.cs)
            { TzCommand.CMD_SET_CONTROL_MD_ISO, c => c.SetControlISO() },
            // MIS: Kennzahlen- und Geldflussbäume der Formelseite (015 TzMISNavPane), ein Baum als Datenansicht
            // (TzFinancialRatioDVManager, TzCashFlowDVManager) und seine Einträge (TzFCRFormulasTree) (JalraRex/Server/TzNetClient.FRTree.cs)
            { TzCommand.CMD_FR_TREES, c => c.bllGetFRTrees() },
            { TzCommand.CMD_FR_TREE_SAVE, c => c.bllSaveFRTree() },
            { TzCommand.CMD_FR_TREE_DELETE, c => c.bllDeleteFRTree() },
            { TzCommand.CMD_FR_TREEVIEW_GET, c => c.bllGetFRTreeView() },
            { TzCommand.CMD_FR_TREEVIEW_ITEM_SAVE, c => c.bllSaveFRTreeViewItem() },
            { TzCommand.CMD_FR_TREEVIEW_ITEM_DELETE, c => c.bllDeleteFRTreeViewItem() },
            { TzCommand.CMD_FR_TREEVIEW_ITEM_GET, c => c.bllGetFRFormula() },
            // Kennzahlen für die Client-API (024 GetFrValueByNameDatesAndClient): die Einträge aller Bäume mit Formel
            // (TZSLIB/TzNetClient.COA.FRTreeView.cs) und die Monatssalden der Konten (slib/bll/netClient/TzNetClient.FRTreeData.cs)
            { TzCommand.CMD_FR_TREE_GET, c => c.bllGetFRTreeViewNodata() },
            { TzCommand.CMD_FR_TREE_GET_DATA, c => c.bllGetFRTreeViewData() },
            // Stammdaten: ISO-Prüfung ein/aus auch von der Währungsseite (015 TzCurrencyDVManager: D_SERVER_SET_CLIENT_GEN_CONFIG
            // = CMD_SET_CONTROL_MD_ISO, oben), ISO-Codes umsetzen (015 TzISODataViewManager.ConvertMethod; obbenix-core/SLIB/ISO/TzNetClient.ISO.cs),
            // Mandantenpasswort (015 TzFormClientDetail; JalraRex/Server/TzNetClient.ClientPass.cs)
            // Eigene Einstellungen des Mandanten (028 IxvaLia ClientSettingsController; JalraRex/Server/TzNetClient.CustomSettings.cs)
            { TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_GET, c => c.GetClientConfigCustomSettings(c) },
            { TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_NAMES_GET, c => c.GetClientConfigCustomSettingsNames(c) },
            { TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_SAVE, c => c.SaveClientConfigCustomSettings(c) },
            { TzCommand.CMD_CUSTOM_CLIENT_SETTINGS_DELETE, c => c.DeleteClientConfigCustomSettings(c) },
            { TzCommand.CMD_ISO_CONVERT, c => c.ConvertISO() },
            { TzCommand.CMD_SET_CLIENT_PASS, c => c.bllSetClientPass() },
            // Parteien zusammenführen (015 FormPartyMergeWizard; JalraRex/Server/TzNetClient.PartyMerge.cs)
            { TzCommand.CMD_PARTY_MERGE, c => c.bllMergeParties() },
            // Client-API (024 TzClientManager) ohne gebauten Handler: Bankkonto speichern (SaveBankAccount; JalraRex/
            // TzNetClient.BankAccountSave.cs aus .Banks.cs), Buchungen eines Kontos (GetAccountPostings; SQLServer/
            // SQLTransaction/Transaction/Transaction/OnAT.AccountPostings.cs aus OnAT.cs), Partei über ihre freie Nummer (FindFreeParty,
            // aus dem Aufrufer geschrieben; JalraRex/Server/TzNetClient.Parties.cs), Beleg einer Buchung laden (FenvaVik.SAPI
            // ClientManager.DownloadDocument(Guid): der Wert 0x1BF3 in der Bedeutung CMD_FILE_MANAGER_DOWNLOAD_FILE, die von
            // CMD_FILE_MANAGER_IMPORT_FILES sendet nur 015 TzFormImport, das kein Code öffnet; JalraRex/OnTransaction_FileManager.cs)
            { TzCommand.CMD_MD_BANKACCOUNT_SAVE, c => c.bllSaveBankAccount() },
            { TzCommand.CMD_GET_ACCOUNT_POSTINGS, c => OnAT.GetAccountPostings(c) },
            { TzCommand.CMD_PARTY_FIND_FREE, c => c.bllFindFreeParty() },
            { TzCommand.CMD_FILE_MANAGER_DOWNLOAD_FILE, c => OnTransactionFileManager.GetTransactionDocument(c) },
        };

        /// <summary>
        /// Befehle, die ohne Anmeldung erlaubt sind
        /// </summary>
        static readonly HashSet<TzCommand> loginFreeCommands = new HashSet<TzCommand>
        {
            TzCommand.CMD_ERROR, TzCommand.CMD_GLOBAL_LOGIN, TzCommand.CMD_GLOBAL_LOGOUT, TzCommand.CMD_GLOBAL_RECONNECT, TzCommand.CMD_SYSTEM_SSL_INIT, TzCommand.CMD_SYSTEM_SSL_DONE, TzCommand.CMD_SYSTEM_LOGIN_STATUS
        };

        #endregion

        #region Felder

        protected volatile bool m_running;
        protected volatile bool m_isAlive;
        protected TzQuery m_query;

        /// <summary>
        /// Anfrage des laufenden Befehls und ihre Antwort (Handler hängen Dateien an sendQuery.Attachments)
        /// </summary>
        public TzQuery readQuery, sendQuery;
        protected string m_certThumbprint;
        protected string m_serverCertThumbprint;
        protected TzVersion m_loginVersion = new TzVersion();
        protected bool m_hideUserClients;
        protected bool m_noUserClients;
        protected string m_installationCode;
        protected volatile bool m_isAborted;
        protected internal CmdInfo commandInfo = new CmdInfo();

        /// <summary>
        /// Ergebnis des laufenden Handlers
        /// </summary>
        internal TzCommandError err;

        /// <summary>
        /// Datenzugriff dieses Clients
        /// </summary>
        internal TzSQLHelper sqlHelper;

        readonly object syncRoot = new object();
        readonly List<TzSQLHelper> sqlHelpers = new List<TzSQLHelper>();
        readonly Queue<QueueMethodItem> queuedMethods = new Queue<QueueMethodItem>();
        readonly List<TzErrorItem> errorItems = new List<TzErrorItem>();
        DataSet m_ds_in;
        DataSet m_ds_out;
        TzCommand m_cmd;
        TzCommand m_prevCmd;
        volatile bool m_isProcessing;

        #endregion

        #region Konstruktor, Init, Done

        /// <summary>
        /// Neuer Client des Servers
        /// </summary>
        /// <param name="server">der Server</param>
        /// <param name="isInternal">interner Client ohne Netzverbindung (Dienste, Einstellungen, Automation)</param>
        public TzNetClient(TzServer server, bool isInternal)
        {
            Server = server;
            IsInternal = isInternal;
            ID = Guid.NewGuid();
            if (isInternal)
                Init();
        }

        /// <summary>
        /// Initialisiert den Client (einmal, vom Konstruktor der Verbindung)
        /// </summary>
        public void Init()
        {
            m_running = true;
            OnInit();
            if (TzTypesSettings.LogLevel > 0)
                TzServer.LogMessage(null, GetInitLogMessage());
        }

        protected virtual void OnInit()
        {
            LoginTime = DateTime.Now;
            CreateSqlHelper();
        }

        /// <summary>
        /// Beendet den Client: Sitzung abmelden, Datenzugriff schliessen, beim Server austragen
        /// </summary>
        public void Done()
        {
            if (!m_running)
                return;
            m_running = false;
            try
            {
                OnDone();
            }
            finally
            {
                Server?.UninitClient(this);
            }
        }

        protected virtual void OnDone()
        {
            if (IsLogined && !IsSysLogin)
                Server.RemoveLoginUser(this);
            IsLogined = false;
            List<TzSQLHelper> helpers;
            lock (syncRoot)
                helpers = sqlHelpers.ToList();
            foreach (var h in helpers)
                h.Dispose();
        }

        protected virtual string GetInitLogMessage()
        {
            return $"{IDString} internal login";
        }

        /// <summary>
        /// Legt den Datenzugriff an (für interne Clients ohne Anmeldung)
        /// </summary>
        public void CreateSqlHelper()
        {
            if (sqlHelper == null)
                sqlHelper = new TzSQLHelper(this);
        }

        /// <summary>
        /// Meldet einen internen Client des Servers (Start, Dienste) als Systembenutzer der Instanz an, wie bllLogin
        /// eine Systemanmeldung
        /// </summary>
        internal void LoginAsSystem()
        {
            Login = UserName = InstanceSettings.SysLogin;
            IsSysLogin = true;
            SAR.SetAdminRights();
        }

        /// <summary>
        /// Führt eine Aktion unter der Sperre des Clients aus
        /// </summary>
        internal void ExecuteThreadSafety(Action<TzNetClient> action)
        {
            lock (syncRoot)
                action(this);
        }

        internal T ExecuteThreadSafety<T>(Func<TzNetClient, T> func)
        {
            lock (syncRoot)
                return func(this);
        }

        /// <summary>
        /// Datenzugriffe dieses Clients (einer je Datenbankverbindung)
        /// </summary>
        internal List<TzSQLHelper> SqlHelpers
        {
            get { return sqlHelpers; }
        }

        public void Dispose()
        {
            Done();
        }

        #endregion

        #region Sitzung

        public IServer Server { get; }
        public TzServer TzServer { get { return Server as TzServer; } }
        public Guid ID { get; protected set; }
        public Guid PID { get; set; }
        public bool IsInternal { get; set; }
        public bool IsLogined { get; set; }
        public bool IsSysLogin { get; protected set; }
        public bool IsApiLogin { get; protected set; }
        public bool IsLoginedFromAPI { get { return IsApiLogin; } }
        public bool IsDebug { get; protected set; }
        public bool IsUUL { get; protected set; }
        public bool IsChild { get { return Parent != null; } }
        // eine Verbindung ab ihren ersten Daten (TcpNetClient), ein interner Client (ServiceNetClient) ab Init; beide bis Done
        public bool IsAlive { get { return m_running && (m_isAlive || IsInternal); } }
        public bool IsRunning { get { return m_running; } }
        public bool IsProcessing { get { return m_isProcessing; } }
        public bool IsAborted { get { return m_isAborted; } }
        public bool AllowKick { get; set; } = true;
        public bool AllowMultipleConnections { get; protected set; }
        public bool IsAutoSetContraAccount { get; set; }
        public bool CanSaveConfigs { get; set; }
        public DateTime LoginTime { get; protected set; }
        public DateTime LastTimeStamp { get; set; }
        public string Login { get; protected set; }
        public string UserName { get; protected set; }
        public string AppID { get; protected set; }
        public string LoginFromCertificate { get; protected set; }
        public string CertThumbprint { get { return m_certThumbprint; } }
        public SaR SAR { get; protected set; } = new SaR();
        public INetClient Parent { get; protected set; }
        public List<INetClient> ChildNetClients { get; } = new List<INetClient>();

        public int UserID { get; internal set; } = -1;
        public Guid ClientGUID { get; protected set; }
        public int ClientID { get; internal set; }
        public string ClientName { get; protected set; }
        public TzDataRow ClientRow { get; protected set; }
        public int FiscalYearID { get; protected set; }
        public TzDataRow FiscalYearRow { get; protected set; }
        public int PreviousFiscalYearID { get; protected set; }
        public int PrePreviousFiscalYearID { get; protected set; }
        public int NextFiscalYearID { get; protected set; }
        // im ersten Geschäftsjahr setzt SetPreviousFiscalYear das Vorjahr auf das Jahr selbst (so liest es 009 TzCOABaseReport:
        // "Vorjahr nur, wenn es ein anderes Jahr ist"): dann gibt es kein Vorjahr
        public bool IsPrevFYExists { get { return PreviousFiscalYearID > 0 && PreviousFiscalYearID != FiscalYearID; } }
        public bool IsFirstFiscalYear { get { return !IsPrevFYExists; } }
        public int VatPeriodID { get; protected set; }
        public int RepLanguageID { get; set; }
        public int LocLanguageID { get; set; } = TzTypesSettings.ProductLanguageFID;

        /// <summary>
        /// Die Instanz, zu der dieser Server gehört
        /// </summary>
        public ObbenixInstance InstanceSettings
        {
            get { return Server.Settings.Current; }
        }

        public string IDString
        {
            get { return $"[{ID.ToString().Substring(0, 8)}{(string.IsNullOrEmpty(Login) ? "" : " " + Login)}]"; }
        }

        public virtual bool IsConnected { get { return m_running; } }
        public virtual string NetInfo { get { return "internal"; } }
        protected virtual string LoginInfo { get { return NetInfo; } }

        /// <summary>
        /// Setzt Mandant, Geschäftsjahr und MWST-Periode zurück
        /// </summary>
        protected void ResetIDs()
        {
            ClientGUID = Guid.Empty;
            ClientID = 0;
            ClientName = null;
            ClientRow = null;
            FiscalYearID = PreviousFiscalYearID = PrePreviousFiscalYearID = NextFiscalYearID = 0;
            FiscalYearRow = null;
            VatPeriodID = 0;
        }

        #endregion

        #region Sitzung: Mandant, Geschäftsjahr, MWST-Periode

        /// <summary>
        /// Wählt den Mandanten der Sitzung (nach GUID, ohne GUID nach Namen) und öffnet seine Datenbank; Geschäftsjahr,
        /// MWST-Periode und Berichtssprache kommen aus der Zuordnung des Benutzers zum Mandanten. Guid.Empty ohne Namen
        /// setzt die Sitzung ohne Mandant zurück.
        /// </summary>
        /// <param name="checkRegistration">der Benutzer muss dem Mandanten zugeordnet sein (sonst RegistrationFailed)</param>
        /// <param name="clientPassword">Passwort eines geschützten Mandanten</param>
        /// <param name="temporaryClient">nur für diese Sitzung: wird nicht als aktueller Mandant des Benutzers gespeichert</param>
        public TzCommandError SetClient(Guid clientGUID, string clientName = null, bool checkRegistration = true, string clientPassword = null, bool temporaryClient = false)
        {
            TzDataRow client = null;
            if (clientGUID != Guid.Empty)
                client = sqlHelper.ClientCache[clientGUID];
            else if (!string.IsNullOrEmpty(clientName))
                client = sqlHelper.ClientCache.Clients.FirstOrDefault(c => TzIxtaVikHelper.EqualNoCase(c[TzClientFilter.name].StringTrimValue, clientName, false));
            if (client == null)
            {
                ResetIDs();
                return clientGUID == Guid.Empty && string.IsNullOrEmpty(clientName) ? TzCommandError.OK : TzCommandError.ClientNotFound;
            }
            clientGUID = client[TzClientFilter.GUID].GuidValue;

            TzDataRow userClient = IsSysLogin ? null : sqlHelper.FindUserClient(Login, clientGUID);
            if (checkRegistration && !IsSysLogin && userClient == null)
                return TzCommandError.RegistrationFailed;

            // geschützter Mandant: das Passwort muss stimmen
            string passKey = client[TzClientFilter.passKey].StringTrimValue;
            if (clientPassword != null && !string.IsNullOrEmpty(passKey) && passKey != clientPassword)
                return TzCommandError.c_check_password;

            var err = sqlHelper.InitSQL(sqlHelper.GetDB(client[TzClientFrnFilter.dbID].StringTrimValue));
            if (err != TzCommandError.OK)
                return err;

            ClientGUID = clientGUID;
            ClientID = client.ID;
            ClientName = client[TzClientFilter.name].StringTrimValue;
            ClientRow = client;

            // Geschäftsjahr: das der Zuordnung, sonst das laufende (sonst das letzte)
            var fiscalYears = sqlHelper.ClientCache.FiscalYears.Where(fy => fy[TzFiscalYearFrnFilter.FKClientGUID].GuidValue == clientGUID).OrderBy(fy => fy[TzFiscalYearFilter.FromDate].DateValue).ToList();
            int fyID = userClient == null ? -1 : userClient[TzUserClientFilter.CurrentFiscalYearFID].IntValue;
            TzDataRow fiscalYear = fiscalYears.FirstOrDefault(fy => fy.ID == fyID)
                ?? fiscalYears.FirstOrDefault(fy => fy[TzFiscalYearFilter.ToDate].DateValue > DateTime.Today)
                ?? fiscalYears.LastOrDefault();
            FiscalYearID = fiscalYear == null ? -1 : fiscalYear.ID;
            FiscalYearRow = fiscalYear;
            VatPeriodID = userClient == null ? -1 : userClient[TzUserClientFilter.CurrentVATPeriodFID].IntValue;
            if (userClient != null)
                RepLanguageID = userClient[TzUserClientFilter.CurrentLanguageFID].IntValue;

            err = SetPreviousFiscalYear();
            if (err != TzCommandError.OK)
                return err;

            if (!temporaryClient && !IsSysLogin && !string.IsNullOrEmpty(Login))
            {
                var user = sqlHelper.UserService.GetUser(Login, false, true);
                if (user != null)
                {
                    user.currClientGUID = clientGUID;
                    sqlHelper.UserService.ProcessCacheData(user, false, true);
                }
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Datenansicht, die der Benutzer gerade offen hat (die Datenansichtsmanager merken sie sich hier; ein
        /// Mandantenwechsel setzt sie zurück)
        /// </summary>
        internal TzDataView CurrentView { get; set; }

        /// <summary>
        /// Art der offenen Datenansicht (NONE, wenn keine offen ist)
        /// </summary>
        internal TzDataViewEnum CurrentViewType
        {
            get { return CurrentView != null ? CurrentView.DataViewEnum : TzDataViewEnum.NONE; }
        }

        /// <summary>
        /// Wählt das Geschäftsjahr des Mandanten der Sitzung, dazu die MWST-Periode am Tag dateFrom (ohne Datum: heute,
        /// begrenzt auf das Geschäftsjahr), und speichert beides in der Zuordnung des Benutzers zum Mandanten
        /// </summary>
        internal TzCommandError SetGlobalFiscalYear(int fiscalYearID, DateTime dateFrom)
        {
            TzDataRow fiscalYear = sqlHelper.ClientCache.FiscalYears.FirstOrDefault(fy => fy.ID == fiscalYearID && fy[TzFiscalYearFrnFilter.FKClientGUID].GuidValue == ClientGUID);
            if (fiscalYear == null)
                return TzCommandError.CannotInitializeFiscalYear;
            FiscalYearID = fiscalYear.ID;
            FiscalYearRow = fiscalYear;
            var err = SetPreviousFiscalYear();
            if (err != TzCommandError.OK)
                return err;

            DateTime fromDate = fiscalYear[TzFiscalYearFilter.FromDate].DateValue;
            DateTime toDate = fiscalYear[TzFiscalYearFilter.ToDate].DateValue;
            DateTime checkDate = dateFrom == DateTime.MinValue ? DateTime.Today : dateFrom;
            if (checkDate <= fromDate)
                checkDate = fromDate;
            else if (checkDate >= toDate)
                checkDate = toDate;
            TzDataRow vatPeriod = FindVatPeriod(-1, checkDate);
            VatPeriodID = vatPeriod == null ? -1 : vatPeriod.ID;
            return SaveUserClientSelection();
        }

        /// <summary>
        /// Wählt die MWST-Periode des Mandanten der Sitzung (nach ID, sonst die am Tag dateFrom) und speichert sie in der
        /// Zuordnung des Benutzers zum Mandanten
        /// </summary>
        internal TzCommandError SetGlobalVatPeriod(int vatPeriodID, DateTime dateFrom)
        {
            TzDataRow vatPeriod = FindVatPeriod(vatPeriodID, dateFrom);
            if (vatPeriod == null)
                return TzCommandError.RecordNotExists;
            VatPeriodID = vatPeriod.ID;
            return SaveUserClientSelection();
        }

        TzDataRow FindVatPeriod(int vatPeriodID, DateTime date)
        {
            var vatPeriods = sqlHelper.ClientCache.VATPeriods.Where(vp => vp[TzVATPeriodFrnFilter.FKClientGUID].GuidValue == ClientGUID).ToList();
            return vatPeriods.FirstOrDefault(vp => vp.ID == vatPeriodID)
                ?? (date == DateTime.MinValue ? null : vatPeriods.FirstOrDefault(vp => date >= vp[TzVATPeriodFilter.Date].DateValue && date <= vp[TzVATPeriodFrnFilter.ToDate].DateValue));
        }

        /// <summary>
        /// Schreibt Geschäftsjahr und MWST-Periode der Sitzung in die Zuordnung des Benutzers zum Mandanten
        /// </summary>
        TzCommandError SaveUserClientSelection()
        {
            TzDataRow userClient = IsSysLogin ? null : sqlHelper.FindUserClient(Login, ClientGUID);
            if (userClient == null)
                return TzCommandError.OK;
            var dbm = sqlHelper.DBM;
            dbm.Table = TzTable.UserClient;
            dbm.CheckLicense = false;
            dbm.AutoSetDBID = true;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzUserClientFilter.CurrentFiscalYearFID | TzUserClientFilter.CurrentVATPeriodFID;
            dbm.DataRow[TzUserClientFilter.CurrentFiscalYearFID].Value = FiscalYearID;
            dbm.DataRow[TzUserClientFilter.CurrentVATPeriodFID].Value = VatPeriodID;
            dbm.Criteria.Add(TzUserClientFilter.ID, TzSQLOperator.Equal, userClient.ID, true);
            TzDataTable userClients;
            var err = dbm.dbUpdate(out userClients);
            if (err == TzCommandError.OK && userClients.Rows.Count > 0)
                sqlHelper.UserClientCache.Refresh(userClients.Rows[0], false);
            return err;
        }

        /// <summary>
        /// Übernimmt den Mandanten der Sitzung in die Zuordnung des Benutzers (Zeitpunkt, Geschäftsjahr, MWST-Periode)
        /// und schreibt nach ds: Benutzer, seine Mandanten mit Geschäftsjahren und MWST-Perioden, die zuletzt
        /// benutzten Mandanten, im Mandanten die Berichtssprachen (RepLanguage), Rechte (SAR) und die aktuelle Auswahl (Current).
        /// </summary>
        /// <param name="resetCurrFY">das laufende statt des gespeicherten Geschäftsjahrs wählen</param>
        /// <param name="isClientChanged">null: Anmeldung; false: derselbe Mandant (Geschäftsjahr der Sitzung bleibt)</param>
        /// <param name="withExtraMods">mit Mandantenkonfiguration und Nummernkreisen des Geschäftsjahrs</param>
        internal TzCommandError ApplyUserClient(DataSet ds = null, bool resetCurrFY = false, bool? isClientChanged = null, bool withExtraMods = true)
        {
            MasterDB.UserAccount user = null;
            TzDataRow userClient = null;
            if (!string.IsNullOrEmpty(Login))
            {
                user = sqlHelper.UserService.GetUser(Login, false, true);
                if (user == null)
                    return TzCommandError.UserClientCannotInitialize;
                m_noUserClients = sqlHelper.UserClientCache.FindUserClients(Login, Guid.Empty).Count == 0;
                if (m_noUserClients || m_hideUserClients)
                    ResetIDs();
                TzFilter userFilter = TzFilter.EmptyFilter;
                if (!isClientChanged.HasValue)
                {
                    userFilter |= TzUserAccountFilter.AccessTime | TzUserAccountFilter.SyncTime;
                    user.loginTime = LoginTime;
                    user.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                }
                if (ClientID > 0)
                {
                    userClient = sqlHelper.FindUserClient(Login, ClientGUID);
                    var fiscalYears = sqlHelper.ClientCache.FiscalYears.Where(fy => fy[TzFiscalYearFrnFilter.FKClientGUID].GuidValue == ClientGUID).OrderBy(fy => fy[TzFiscalYearFilter.FromDate].DateValue).ToList();
                    int fyID = isClientChanged == false ? FiscalYearID : userClient == null ? -1 : userClient[TzUserClientFilter.CurrentFiscalYearFID].IntValue;
                    TzDataRow fiscalYear = resetCurrFY ? null : fiscalYears.FirstOrDefault(fy => fy.ID == fyID);
                    fiscalYear = fiscalYear ?? fiscalYears.FirstOrDefault(fy => fy[TzFiscalYearFilter.ToDate].DateValue > DateTime.Today) ?? fiscalYears.LastOrDefault();
                    if (fiscalYear != null)
                    {
                        FiscalYearID = fiscalYear.ID;
                        FiscalYearRow = fiscalYear;
                        // MWST-Periode zum heutigen Tag, begrenzt auf das Geschäftsjahr
                        DateTime checkDate = DateTime.Today;
                        DateTime fromDate = fiscalYear[TzFiscalYearFilter.FromDate].DateValue;
                        DateTime toDate = fiscalYear[TzFiscalYearFilter.ToDate].DateValue;
                        if (checkDate <= fromDate)
                            checkDate = fromDate;
                        else if (checkDate >= toDate)
                            checkDate = toDate;
                        TzDataRow vatPeriod = sqlHelper.ClientCache.VATPeriods.Where(vp => vp[TzVATPeriodFrnFilter.FKClientGUID].GuidValue == ClientGUID)
                            .FirstOrDefault(vp => checkDate >= vp[TzVATPeriodFilter.Date].DateValue && checkDate <= vp[TzVATPeriodFrnFilter.ToDate].DateValue);
                        if (vatPeriod != null)
                            VatPeriodID = vatPeriod.ID;
                    }
                    if (userClient != null && isClientChanged != false)
                    {
                        var dbm = sqlHelper.DBM;
                        dbm.Table = TzTable.UserClient;
                        dbm.CheckLicense = false;
                        dbm.AutoSetDBID = true;
                        dbm.SelFlt = dbm.SelFlt.All;
                        dbm.FrnFlt = dbm.FrnFlt.All;
                        dbm.UpdFlt = dbm.UpdFlt.Empty | TzUserClientFilter.ClientLogOnTime | TzUserClientFilter.CurrentFiscalYearFID | TzUserClientFilter.CurrentVATPeriodFID;
                        dbm.DataRow[TzUserClientFilter.ClientLogOnTime].Value = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                        dbm.DataRow[TzUserClientFilter.CurrentFiscalYearFID].Value = FiscalYearID;
                        dbm.DataRow[TzUserClientFilter.CurrentVATPeriodFID].Value = VatPeriodID;
                        dbm.Criteria.Add(TzUserClientFilter.ID, TzSQLOperator.Equal, userClient.ID, true);
                        TzDataTable userClients;
                        err = dbm.dbUpdate(out userClients);
                        if (err != TzCommandError.OK)
                            return err;
                        if (userClients.Rows.Count > 0)
                        {
                            userClient = userClients.Rows[0];
                            sqlHelper.UserClientCache.Refresh(userClient, false);
                            RepLanguageID = userClient[TzUserClientFilter.CurrentLanguageFID].IntValue;
                            user.currClientGUID = ClientGUID;
                            user.useClientTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
                            userFilter |= TzUserAccountFrnFilter.CurUseClientTime;
                        }
                    }
                }
                if (userFilter.Count > 0)
                {
                    err = sqlHelper.UserService.SaveUser(user, userFilter, false);
                    if (err != TzCommandError.OK)
                        return err;
                }
            }
            err = SetPreviousFiscalYear();
            if (err != TzCommandError.OK || ds == null)
                return err;

            string clientConfig = string.Empty;
            if (user != null)
            {
                var userAccount = sqlHelper.FindUser(Login, sqlHelper.DBID, user) ?? user;
                ds.Tables.Add(userAccount.Row.ExportToDataTable(userAccount.Row.TableInfo.FilterPrimary.All ^
                    TzUserAccountFilter.Password ^ TzUserAccountFilter.Salt ^ TzUserAccountFilter.Config ^ TzUserAccountFilter.Token));
            }
            if (m_noUserClients || m_hideUserClients)
            {
                new TzDataTable(TzTable.Client).ExportToDataSet(ds);
                new TzDataTable(TzTable.UserClient).ExportToDataSet(ds);
            }
            else
            {
                // die Mandanten des Benutzers, der zuletzt benutzte markiert
                var clients = new TzDataTable(TzTable.Client);
                var clientGUIDs = new List<Guid>();
                TzDataRow lastUsed = null;
                DateTime lastUsedTime = DateTime.MinValue;
                foreach (TzDataRow ucRow in sqlHelper.UserClientCache.FindUserClients(Login, Guid.Empty))
                {
                    TzDataRow cRow = sqlHelper.ClientCache[ucRow[TzUserClientFrnFilter.ClientGUID].GuidValue];
                    if (cRow == null)
                        continue;
                    var newRow = new TzDataRow(cRow, false);
                    newRow[TzClientFrnFilter.isLastUsed].Value = false;
                    newRow[TzClientFrnFilter.CurClient_CurrYearFiscalYear].Value = ucRow[TzUserClientFilter.CurrYearFiscalYear].Value;
                    newRow[TzClientFrnFilter.CurClient_CurrVATPeriod].Value = ucRow[TzUserClientFilter.CurrVATPeriod].Value;
                    if (lastUsed == null || lastUsedTime < ucRow[TzUserClientFilter.ClientLogOnTime].DateTimeValue)
                    {
                        lastUsedTime = ucRow[TzUserClientFilter.ClientLogOnTime].DateTimeValue;
                        lastUsed = newRow;
                    }
                    clientGUIDs.Add(newRow[TzClientFilter.GUID].GuidValue);
                    clients.Rows.Add(newRow);
                }
                if (lastUsed != null)
                    lastUsed[TzClientFrnFilter.isLastUsed].Value = true;
                DataTable clientTable = clients.Export();
                clientTable.DefaultView.Sort = "name, code";
                ds.Tables.Add(clientTable.DefaultView.ToTable());

                var recent = new TzDataTable(TzTable.UserClient);
                sqlHelper.UserClientCache.FindUserClients(Login, Guid.Empty).OrderByDescending(x => x[TzUserClientFilter.ClientLogOnTime].DateTimeValue)
                    .Take(Server.Settings.MaxRecentClients).ToList().ForEach(x => recent.Rows.Add(x));
                DataTable recentTable = recent.Export(TzFilter.EmptyFilter | TzUserClientFilter.CurrYearFiscalYear | TzUserClientFrnFilter.ClientGUID);
                recentTable.TableName = "RecentClient";
                ds.Tables.Add(recentTable);

                var fyList = sqlHelper.ClientCache.FiscalYears.Where(fy => clientGUIDs.Contains(fy[TzFiscalYearFrnFilter.FKClientGUID].GuidValue)).ToList();
                ds.Tables.Add(fyList.Count > 0 ? TzDataTable.FromList(fyList).Export() : new TzFiscalYearDataRow().CreateTableSchema());
                var vpList = sqlHelper.ClientCache.VATPeriods.Where(vp => clientGUIDs.Contains(vp[TzVATPeriodFrnFilter.FKClientGUID].GuidValue)).ToList();
                ds.Tables.Add(vpList.Count > 0 ? TzDataTable.FromList(vpList).Export() : new TzVATPeriodDataRow().CreateTableSchema());

                if (ClientID > 0 && withExtraMods)
                {
                    var dbm = sqlHelper.DBM;
                    dbm.Table = TzTable.NumRange;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.FrnFlt = dbm.FrnFlt.Empty;
                    dbm.Criteria.Add(TzNumRangeFilter.FKFiscalYearFID, TzSQLOperator.Equal, (object)FiscalYearID, true);
                    dbm.Order.Add(TzNumRangeFilter.RangeFrom);
                    DataTable numRange;
                    err = dbm.dbSelect(out numRange);
                    if (err != TzCommandError.OK)
                        return err;
                    ds.Tables.Add(numRange);
                    err = JalraRex.Utils.ConfigHelper.GetConfig(this, out clientConfig);
                    if (err != TzCommandError.OK)
                        return err;
                }
                // die Berichtssprachen der Datenbank mit dem Standardsatz (-1) für 024 RepLanguages; die aktuelle ist currRepLanguageFID
                if (ClientID > 0 && (err = TzReportsManager.GetReportLanguages(this, ds)) != TzCommandError.OK)
                    return err;
            }
            DataTable dtSAR = ds.Tables.Add("SAR");
            dtSAR.Columns.Add("SAR", typeof(string));
            dtSAR.Rows.Add(SAR.SarToString());

            DataTable dtCurrent = ds.Tables.Add("Current");
            dtCurrent.Columns.Add("currUserFID", typeof(int));
            dtCurrent.Columns.Add("currClientGUID", typeof(Guid));
            dtCurrent.Columns.Add("currClientFID", typeof(int));
            dtCurrent.Columns.Add("currFiscalYearFID", typeof(int));
            dtCurrent.Columns.Add("currVatPeriodFID", typeof(int));
            dtCurrent.Columns.Add("currRepLanguageFID", typeof(int));
            dtCurrent.Columns.Add("clientConfigString", typeof(string));
            dtCurrent.Columns.Add("userConfigString", typeof(string));
            dtCurrent.Columns.Add("userClientConfigString", typeof(string));
            dtCurrent.Rows.Add(UserID, ClientGUID, ClientID, FiscalYearID, VatPeriodID, RepLanguageID, clientConfig,
                user == null ? string.Empty : TzUtils.UnZip(user.config, true),
                userClient == null ? string.Empty : TzUtils.UnZip(userClient[TzUserClientFilter.CurrentClientConfig].BytesValue, true));
            return TzCommandError.OK;
        }

        /// <summary>
        /// Speichert die Mandantenkonfiguration, die der Client in "ClientConfig" (value, returnVersionError) mitschickt
        /// (Abmelden, Mandantenwechsel). Ihre Version muss die gespeicherte um eins erhöhen; ändert sie die
        /// DMS-Einstellungen, braucht der Benutzer das Recht dazu.
        /// </summary>
        internal TzCommandError SaveClientConfig()
        {
            return SaveClientConfig(ClientID);
        }

        /// <summary>Wie SaveClientConfig(), für den Mandanten clientFID (Mandanteneigenschaften, CMD_CLIENT_SAVE).</summary>
        internal TzCommandError SaveClientConfig(int clientFID)
        {
            if (clientFID <= 0)
                return TzCommandError.OK;
            if (CheckOnInputValues(ds_in, "ClientConfig", 1, "value", typeof(string), -1, "returnVersionError", typeof(bool)) != TzCommandError.OK)
                return TzCommandError.OK;
            DataRow row = ds_in.Tables["ClientConfig"].Rows[0];
            string config = (string)row["value"];
            bool returnVersionError = (bool)row["returnVersionError"];
            if (string.IsNullOrEmpty(config))
                return TzCommandError.OK;

            string prevConfig;
            var err = JalraRex.Utils.ConfigHelper.GetConfig(this, out prevConfig, "", clientFID);
            if (err != TzCommandError.OK)
                return err;
            int curVersion = JalraRex.Utils.ConfigHelper.GetClientConfigVersion(config);
            int prevVersion = JalraRex.Utils.ConfigHelper.GetClientConfigVersion(prevConfig);
            if (!string.IsNullOrEmpty(prevConfig) && curVersion != prevVersion + 1)
            {
                TzTypesSettings.LogMessage("SaveClientConfig", $"User: {UserName}. Client: {ClientName}. Versions are not equal. old version: {prevVersion} - new version: {curVersion}");
                return returnVersionError ? TzCommandError.er_1414_ClientConfigVersionMissmatch : TzCommandError.OK;
            }
            if (!string.IsNullOrEmpty(prevConfig) && JalraRex.Utils.ConfigHelper.GetDMSSettings(prevConfig) != JalraRex.Utils.ConfigHelper.GetDMSSettings(config)
                && !Access(TzAccessArea.SharePointConnectionSettings, TzAccessMethod.Exec))
                return TzCommandError.er_18_InsufficientAccessRights;
            return JalraRex.Utils.ConfigHelper.SaveClientConfig(this, config, clientFID, "");
        }

        #endregion

        #region Systemanmeldung: Servereinstellungen

        /// <summary>
        /// Einstellungen der Instanz für die Systemanmeldung (Tabelle "Settings", die Spalten, die
        /// bllSetServerSettings liest)
        /// </summary>
        internal TzCommandError bllGetServerSettings()
        {
            ObbenixInstance instance = InstanceSettings;
            var t = new DataTable("Settings");
            t.Columns.Add("instance", typeof(string));
            t.Columns.Add("serverInstance", typeof(string));
            t.Columns.Add("sysLogin", typeof(string));
            t.Columns.Add("ip", typeof(string));
            t.Columns.Add("port", typeof(int));
            t.Columns.Add("allowRemoteConnections", typeof(bool));
            t.Columns.Add("onlySSL", typeof(bool));
            t.Columns.Add("hostRestApi", typeof(bool));
            t.Columns.Add("hostWebApp", typeof(bool));
            t.Columns.Add("restApiPort", typeof(int));
            t.Columns.Add("restAddress", typeof(string));
            t.Columns.Add("restCertThumbprint", typeof(string));
            t.Columns.Add("externalRestUrl", typeof(string));
            t.Columns.Add("allowMelroVikServices", typeof(bool));
            t.Columns.Add("checkCertRevocation", typeof(bool));
            t.Columns.Add("allowCertificateLogin", typeof(bool));
            t.Columns.Add("certificateLoginField", typeof(string));
            t.Columns.Add("certificateLoginRegex", typeof(string));
            t.Columns.Add("sendSystemInfo", typeof(bool));
            t.Columns.Add("dbSettings", typeof(string));
            t.Columns.Add("bbSettings", typeof(string));
            // nur zur Anzeige (Seite "Obbenix Server" des Agenten): Version des Servers, der Datenbank, die er erwartet, Archivordner
            t.Columns.Add("serverVersion", typeof(string));
            t.Columns.Add("dbVersion", typeof(string));
            t.Columns.Add("archivePath", typeof(string));
            t.Rows.Add(instance.Name, TzTypesSettings.ServerInstance, instance.SysLogin, instance.ServerIp, (int)instance.ServerPort,
                instance.AllowRemoteConnections, instance.OnlySSL, instance.HostRestApi, instance.HostWebApp, (int)instance.RestApiPort,
                instance.RestAddress, instance.RestCertThumbprint, instance.ExternalRestUrl, instance.AllowMelroVikServices,
                instance.CheckCertRevocation, instance.AllowCertificateLogin, instance.CertificateLoginField, instance.CertificateLoginRegex,
                instance.SendSystemInfo.HasValue ? (object)instance.SendSystemInfo.Value : DBNull.Value,
                instance.DBSettings.ToXML(), ObbenixObjectSerializer.Instance.Serialize(instance.BizBusSettings),
                TzUtils.GetFileVersion(), TzServer.DBVersion.ToString(), instance.ArchivePath ?? string.Empty);
            AddOutTable(t);
            return TzCommandError.OK;
        }

        #endregion

        #region Befehl: Ein- und Ausgabe

        public DataSet ds_in { get { return m_ds_in; } }
        public DataSet ds_out { get { return m_ds_out; } }
        public TzCommand Cmd { get { return m_cmd; } }
        public TzCommand PrevCmd { get { return m_prevCmd; } }
        public CmdInfo CmdInfo { get { return commandInfo; } }

        /// <summary>
        /// Tabellen der Anfrage nach Namen
        /// </summary>
        public DataTableCollection InTables { get { return m_ds_in.Tables; } }

        /// <summary>
        /// Eingabetabelle einer Tabelle der Datenbank (nach ihrem Setup-Namen)
        /// </summary>
        public DataTable GetDataTableIn(TzTable table)
        {
            // Tabellenname aus den Tabelleneinstellungen: Monos ToString() kann einen Alias liefern (UserGroup -> USRGroups)
            return GetDataTableIn(TzTableProvider.Instance.GetTableName(table));
        }

        public DataTable GetDataTableIn(string tableName)
        {
            return m_ds_in != null && m_ds_in.Tables.Contains(tableName) ? m_ds_in.Tables[tableName] : null;
        }

        /// <summary>
        /// Hängt eine Tabelle an die Antwort (eine gleichnamige wird ersetzt)
        /// </summary>
        public void AddOutTable(DataTable table)
        {
            if (table == null)
                return;
            if (table.DataSet != null && table.DataSet != m_ds_out)
                table = table.Copy();
            if (table.DataSet == m_ds_out)
                return;
            if (m_ds_out.Tables.Contains(table.TableName))
                m_ds_out.Tables.Remove(table.TableName);
            m_ds_out.Tables.Add(table);
        }

        /// <summary>
        /// Hängt eine Tabelle an ein DataSet (ohne DataSet: die Antwort). replace: eine gleichnamige Tabelle wird
        /// ersetzt; sonst werden die Zeilen in die vorhandene gleichnamige Tabelle übernommen
        /// </summary>
        public void AddOutTable(DataTable table, DataSet ds, bool replace = true)
        {
            if (table == null)
                return;
            if (ds == null || ds == m_ds_out)
            {
                if (replace || !m_ds_out.Tables.Contains(table.TableName))
                    AddOutTable(table);
                else if (table != m_ds_out.Tables[table.TableName])
                    m_ds_out.Tables[table.TableName].Merge(table);
                return;
            }
            if (ds.Tables.Contains(table.TableName))
            {
                if (table == ds.Tables[table.TableName])
                    return;
                if (!replace)
                {
                    ds.Tables[table.TableName].Merge(table);
                    return;
                }
                ds.Tables.Remove(table.TableName);
            }
            ds.Tables.Add(table.DataSet != null ? table.Copy() : table);
        }

        /// <summary>
        /// Hängt eine Tabelle der Datenbank (TzDataTable) als DataTable an die Antwort
        /// </summary>
        public void AddOutTable(TzDataTable table)
        {
            if (table != null)
                AddOutTable(table.Export());
        }

        /// <summary>
        /// Hängt ein Objekt als JSON-Tabelle "Object" an die Antwort
        /// </summary>
        public void AddOutObject(object value)
        {
            var table = new DataTable("Object");
            table.Columns.Add("json", typeof(string));
            table.Rows.Add(Newtonsoft.Json.JsonConvert.SerializeObject(value));
            AddOutTable(table);
        }

        /// <summary>
        /// Fehlermeldung (Tabelle ErrorMessage) in die Antwort; gibt ERROR_MESSAGE zurück
        /// </summary>
        public TzCommandError AddErrorMessage(string msg, string description = null, DataSet ds = null)
        {
            ds = ds ?? m_ds_out ?? (m_ds_out = new DataSet("DS"));
            DataTable t = ds.Tables["ErrorMessage"];
            if (t == null)
            {
                t = ds.Tables.Add("ErrorMessage");
                t.Columns.Add("message", typeof(string));
                t.Columns.Add("description", typeof(string));
            }
            t.Rows.Add(msg, description ?? msg);
            return TzCommandError.ERROR_MESSAGE;
        }

        public void AddErrorItem(TzErrorItem errorItem)
        {
            lock (errorItems)
                errorItems.Add(errorItem);
        }

        public IErrorManager ErrorManager { get { return this; } }

        /// <summary>
        /// Prüft, ob die Anfrage die Tabelle mit mindestens minRows Zeilen und den Spalten (Name, Typname, Länge)* enthält
        /// </summary>
        public TzCommandError CheckOnInputValues(DataSet ds, string tableName, int minRows, params object[] columns)
        {
            return JalraRex.SQLTransaction.CheckOnInputValues(ds, tableName, minRows, columns);
        }

        /// <summary>
        /// Die Werte einer Spalte der Tabelle als Liste (Kriterium MultipleValuesIn)
        /// </summary>
        internal System.Collections.ArrayList TableColumnToArray(DataTable dt, Enum field)
        {
            return JalraRex.SQLTransaction.TableColumnToArray(dt, field);
        }

        public string LocalizeString(int textID, string defaultText = null)
        {
            return TzLocalization.CreateText(textID, defaultText ?? string.Empty);
        }

        public string LocalizeEnum(Enum value)
        {
            return TzLocalization.GetEnumText(value);
        }

        #endregion

        #region Rechte

        public bool Access()
        {
            return SAR != null && (IsSysLogin || SAR.HasAccess);
        }

        public bool Access(TzAccessMethod method)
        {
            return Access(commandInfo.area, method);
        }

        public bool Access(TzAccessArea area)
        {
            return Access(area, TzAccessMethod.SELECT);
        }

        public bool Access(TzAccessArea area, TzAccessMethod method)
        {
            if (IsInternal || IsSysLogin)
                return true;
            return SAR != null && SAR.Access(area, method);
        }

        /// <summary>
        /// Recht auf einen Bericht: über den Bereich seines Berichtstyps (TzAccessItem); ein Typ ohne Bereich ist frei
        /// </summary>
        public bool Access(TzReportType reportType, TzAccessMethod method)
        {
            TzAccessItemAttribute item = TzAttributProvider.GetAttribute(reportType, typeof(TzAccessItemAttribute)) as TzAccessItemAttribute;
            return item == null || Access(item.AccessArea, method);
        }

        protected void SetSAR(SaR sar)
        {
            SAR = sar ?? new SaR();
        }

        #endregion

        #region Verarbeitung

        /// <summary>
        /// Verarbeitet eine gelesene Anfrage und sendet die Antwort; callback erhält das Element einer
        /// asynchronen Verarbeitung (oder null, wenn die Antwort schon gesendet ist)
        /// </summary>
        public TzCommandError Query(TzQuery readQuery, out TzQuery sendQuery, Action<TzQueryItem> callback)
        {
            TzQueryItem item = null;
            sendQuery = null;
            try
            {
                item = OnQuery(readQuery, out sendQuery);
            }
            catch (Exception e)
            {
                TzServer.LogException("TzNetClient.Query", e);
                sendQuery = CreateQuery(readQuery.Cmd);
                sendQuery.Copy(readQuery, true, false);
                sendQuery.Empty = false;
                sendQuery.Result = AddErrorMessage(e.Message, e.ToString(), sendQuery.DS);
                SendQuery(sendQuery);
            }
            callback?.Invoke(item);
            return sendQuery == null ? TzCommandError.OK : sendQuery.Result;
        }

        /// <summary>
        /// Beantwortet eine Anfrage: Abbruch, Systemanfrage oder Befehl
        /// </summary>
        protected virtual TzQueryItem OnQuery(TzQuery readQuery, out TzQuery sendQuery)
        {
            sendQuery = CreateQuery(readQuery.Cmd);
            sendQuery.Copy(readQuery, true, false);
            if (readQuery.QueryType == TzQueryType.Abort)
            {
                m_isAborted = true;
                sendQuery.Result = TzCommandError.ABORT;
                sendQuery.Empty = true;
                SendQuery(sendQuery);
                return null;
            }
            this.sendQuery = sendQuery;
            sendQuery.Result = Execute(readQuery, sendQuery.DS);
            SendQuery(sendQuery);
            RunQueuedMethods(sendQuery.Result);
            return null;
        }

        /// <summary>
        /// Führt einen Befehl aus: ds_in ist das DataSet der Anfrage, ds_out das der Antwort
        /// </summary>
        protected TzCommandError Execute(TzQuery readQuery, DataSet dsOut)
        {
            lock (syncRoot)
            {
                m_isProcessing = true;
                m_isAborted = false;
                m_prevCmd = m_cmd;
                m_cmd = readQuery.Cmd;
                this.readQuery = readQuery;
                m_ds_in = readQuery.DS ?? new DataSet("DS");
                m_ds_out = dsOut;
                err = TzCommandError.OK;
                commandInfo = new CmdInfo { state = CmdState.Processing, clientID = ID, cmdID = readQuery.CmdGUID, cmd = readQuery.Cmd };
                Server.ShowCommandInfo(this, commandInfo);
                try
                {
                    // ein Befehl ohne Handler ist unbekannt, angemeldet oder nicht
                    Func<TzNetClient, TzCommandError> handler = null;
                    // zuerst der Mandant einer Dienst-Anfrage (_INIT_, JalraRex/TzNetClient.InitTable.cs)
                    err = ApplyInitTable();
                    if (err == TzCommandError.OK && !commandTable.TryGetValue(m_cmd, out handler))
                        err = TzCommandError.UNKNOWN_COMMAND;
                    else if (err == TzCommandError.OK)
                    {
                        err = CheckCommand();
                        // die SQL-Sitzung des Befehls ([TzCommand] IsSqlConnection): die Datenbank des Mandanten, ohne
                        // Mandant die des Benutzers; sie endet nach dem Handler (unten)
                        DradeRen db = err == TzCommandError.OK && m_cmd.GetAttribute<TzCommandAttribute>()?.IsSqlConnection == true
                            && (ClientGUID != Guid.Empty || !string.IsNullOrEmpty(Login)) ? sqlHelper.GetDB() : null;
                        if (db != null)
                            err = sqlHelper.InitSQL(db);
                        if (err == TzCommandError.OK)
                            err = handler(this);
                    }
                }
                catch (ThreadAbortException)
                {
                    err = TzCommandError.ABORT;
                    Thread.ResetAbort();
                }
                catch (Exception e)
                {
                    TzServer.LogException("TzNetClient.Execute " + m_cmd, e);
                    commandInfo.exception = e;
                    err = AddErrorMessage(e.Message, e.ToString());
                }
                finally
                {
                    // Sitzung je Befehl: was der Befehl geöffnet hat, endet mit seinem Ergebnis (Commit, bei Fehler Rollback)
                    if (sqlHelper != null && sqlHelper.GetObbenixConnections().Length > 0)
                        err = sqlHelper.DoneSQL(err);
                    commandInfo.cmdResult = err;
                    commandInfo.state = CmdState.Done;
                    Server.ShowCommandResult(this, commandInfo);
                    m_isProcessing = false;
                }
                if (err != TzCommandError.OK)
                    TzServer.LogCommandError("TzNetClient." + m_cmd, err);
                return err;
            }
        }

        /// <summary>
        /// Prüft, ob der Befehl jetzt ausgeführt werden darf (Anmeldung)
        /// </summary>
        protected virtual TzCommandError CheckCommand()
        {
            if (!IsLogined && !IsInternal && !loginFreeCommands.Contains(m_cmd))
                return TzCommandError.USER_NOT_LOGINED;
            // Zugriffsbereich und -art des Befehls aus seinem [TzCommand]-Attribut
            var attr = m_cmd.GetAttribute<TzCommandAttribute>();
            if (attr != null)
            {
                commandInfo.area = attr.AccessArea;
                commandInfo.method = attr.AccessMethod;
                commandInfo.isModify = attr.IsModify;
                if (IsLogined && !Access(attr.AccessArea, attr.AccessMethod))
                    return TzCommandError.SECURITY_OPERATION_NOT_ALLOWED;
            }
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnbllLoginProcessing()
        {
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnSysLoginProcessing()
        {
            return TzCommandError.OK;
        }

        protected virtual TzCommandError OnRedirectProcessing(string instanceName, DataSet ds)
        {
            return TzCommandError.GLOBAL_LOGIN_INSTANCE_NOT_EXIST;
        }

        /// <summary>
        /// Methode, die nach dem Senden der Antwort des laufenden Befehls ausgeführt wird
        /// </summary>
        internal void QueueMethod(Action<TzCommandError, object> method, object state)
        {
            lock (queuedMethods)
                queuedMethods.Enqueue(new QueueMethodItem(method, state));
        }

        void RunQueuedMethods(TzCommandError result)
        {
            while (true)
            {
                QueueMethodItem item;
                lock (queuedMethods)
                {
                    if (queuedMethods.Count == 0)
                        return;
                    item = queuedMethods.Dequeue();
                }
                try
                {
                    item.method(result, item.state);
                }
                catch (Exception e)
                {
                    TzServer.LogException("TzNetClient.QueueMethod", e);
                }
            }
        }

        #endregion

        #region Anfragen (INetClient, IQueryManager)

        public event QueryEventHandler QueryProcessed;
        public event QueryEventHandler SystemQueryProcessed;

        public TzQuery CreateQuery(TzCommand cmd = TzCommand.CMD_ERROR)
        {
            var query = new TzQuery(this, cmd);
            PrepareQuery(query);
            return query;
        }

        public void PrepareQuery(TzQuery query)
        {
            query.UseCompression = TzQuery.WithCompression;
        }

        /// <summary>
        /// Sendet eine Anfrage an den Client; ein interner Client meldet sie als verarbeitete Anfrage
        /// </summary>
        public virtual bool SendQuery(TzQuery query)
        {
            if (query.QueryType == TzQueryType.System)
                SystemQueryProcessed?.Invoke(query);
            else
                QueryProcessed?.Invoke(query);
            return true;
        }

        /// <summary>
        /// Verarbeitet eine Anfrage im Server selbst und gibt die Antwort zurück
        /// </summary>
        public TzQuery ProcessQuery(TzQuery sendQuery, bool withEvents = true, NullEventHandler handler = null)
        {
            var answer = new TzQuery(sendQuery.Sender, sendQuery.Cmd);
            answer.Copy(sendQuery, true, false);
            answer.Empty = false;
            answer.Result = Execute(sendQuery, answer.DS);
            RunQueuedMethods(answer.Result);
            if (withEvents)
                QueryProcessed?.Invoke(answer);
            handler?.Invoke();
            return answer;
        }

        public TzCommandError Query(TzQuery sendQuery)
        {
            using (var answer = ProcessQuery(sendQuery, false))
            {
                sendQuery.Copy(answer, false, true);
                return answer.Result;
            }
        }

        public void QueryWithCallback(ISynchronizeInvoke context, TzQuery sendQuery, Action<TzQuery> callback, TzQueryExecuteOptions options = null)
        {
            var answer = ProcessQuery(sendQuery, false);
            if (context != null && context.InvokeRequired)
                context.Invoke(callback, new object[] { answer });
            else
                callback(answer);
        }

        public Task<TzQuery> TaskQuery(TzQuery sendQuery, TzQueryExecuteOptions options = null)
        {
            return Task.Run(() => ProcessQuery(sendQuery, false));
        }

        public bool Abort(TzCommand cmd, Guid cmdGuid)
        {
            if (m_isProcessing && m_cmd == cmd && commandInfo.cmdID == cmdGuid)
                return Abort();
            return false;
        }

        public bool Abort()
        {
            m_isAborted = true;
            return m_isProcessing;
        }

        /// <summary>
        /// Meldung an den Client (Systemanfrage CMD_MESSAGE)
        /// </summary>
        public bool SendMessage(string message, TzCommandError err = TzCommandError.OK)
        {
            var query = CreateQuery(TzCommand.CMD_SYSTEM_MESSAGE);
            query.QueryType = TzQueryType.System;
            query.Result = err;
            var t = query.DS.Tables.Add("Message");
            // Spalte msg: so lesen die Clients (024/020 TzBaseClientManager.ReadQuery, 025) die Meldung
            t.Columns.Add("msg", typeof(string));
            t.Rows.Add(message);
            return SendQuery(query);
        }

        public bool SendLoginStatus()
        {
            var query = CreateQuery(TzCommand.CMD_SYSTEM_LOGIN_STATUS);
            query.QueryType = TzQueryType.System;
            var t = query.DS.Tables.Add("Info");
            t.Columns.Add("login", typeof(string));
            t.Columns.Add("isLogined", typeof(bool));
            t.Rows.Add(Login, IsLogined);
            return SendQuery(query);
        }

        public bool SendSar()
        {
            var query = CreateQuery(TzCommand.CMD_GLOBAL_SAR_GET);
            query.QueryType = TzQueryType.System;
            var t = query.DS.Tables.Add("SaR");
            t.Columns.Add("sar", typeof(string));
            t.Rows.Add(SAR.SarToString());
            return SendQuery(query);
        }

        public void SendGlobalClients(INetClient TZ_CI)
        {
        }

        /// <summary>
        /// Trennt den Benutzer (Meldung, dann Verbindung schliessen)
        /// </summary>
        public void DropUser(string message, bool force = false)
        {
            if (!AllowKick && !force)
                return;
            SendMessage(message, TzCommandError.KICKED);
            Close();
        }

        /// <summary>
        /// Startet die Verarbeitung (die Verbindung beginnt zu lesen)
        /// </summary>
        public void Start()
        {
            if (IsInternal)
                return;
            ThreadPool.QueueUserWorkItem(x => OnStart());
        }

        /// <summary>
        /// Arbeitsteil beim Start (Verbindung: Lesen beginnen)
        /// </summary>
        public virtual void OnStart()
        {
        }

        public void Close()
        {
            Done();
        }

        #endregion

        #region IDBInfo

        public string DatabaseID { get { return sqlHelper?.DBID; } }
        public SqlConnection SQLConnection { get { return sqlHelper?.ObbenixSqlConnection?.SqlConnection; } }
        public SqlTransaction SQLTransaction { get { return sqlHelper?.ObbenixSqlConnection?.SqlTransaction; } }
        public IObbenixSqlConnection ObbenixSQLConnection { get { return sqlHelper?.ObbenixSqlConnection; } }
        public List<TzDataRow> UserClients { get; protected set; } = new List<TzDataRow>();
        public List<TzDataRow> Users { get; protected set; } = new List<TzDataRow>();
        public bool IsTestMode { get; set; }

        public TzCommandError CheckSqlCommandState(SqlCommand cmd, SqlException ex)
        {
            if (ex == null)
                return TzCommandError.OK;
            TzServer.LogMessage("TzNetClient.CheckSqlCommandState", $"{ex.Number}: {ex.Message}");
            return AddErrorMessage(ex.Message, cmd?.CommandText);
        }

        public IDBInfo DBInfo { get { return this; } }

        #endregion

        #region IDBInfoProvider

        public TzCommandError GetDBMByClientGuid(Guid clientGuid, out IDBManager dbm)
        {
            dbm = null;
            int clientID;
            if (sqlHelper == null || sqlHelper.FindDB(clientGuid, out clientID) == null)
                return TzCommandError.SAR_USER_CLIENT_NOT_EXIST;
            dbm = new TzDBManager(this, false);
            return TzCommandError.OK;
        }

        public int GetClientIDByGuid(Guid clientGuid)
        {
            int clientID = 0;
            sqlHelper?.FindDB(clientGuid, out clientID);
            return clientID;
        }

        #endregion
    }
}
