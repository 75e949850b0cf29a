using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Mandanteneigenschaften speichern (CMD_CLIENT_SAVE), aus den Aufrufern geschrieben: 015 TzClient.ClientProperties
    /// (Formular TzFormClientProperties) und 024 TzClientManager.SaveClient schicken die ganze Zeile des Mandanten
    /// (Tabelle Client) und lesen die gespeicherte Zeile aus der Antwort (Tabelle Client) zurück; 015 TzFormClientDetail
    /// (CLIENT_CREATE_DIRECT) schickt dazu die Mandantenkonfiguration (Tabelle ClientConfig).
    /// </summary>
    public partial class TzNetClient
    {
        #region Mandant speichern

        /// <summary>
        /// Schreibt die Stammdaten des Mandanten (gefunden über seine GUID) in seine Datenbank und erneuert ihn im
        /// Cache des Servers, damit die Mandantenliste (CMD_CLIENTS_GET) die neuen Werte zeigt. Der Name ist Pflicht
        /// (wie bei CMD_CLIENT_NEW) und darf keinem anderen Mandanten gehören; ändern darf der Benutzer nur seine Mandanten.
        /// Kennung, GUID, Version, Ersteller, Erstellungsdatum, Sicherungs- und Prüfstände und das Passwort bleiben,
        /// wie sie in der Datenbank stehen.
        /// </summary>
        internal TzCommandError bllSaveClient()
        {
            TzCommandError err = TzDataManager.CheckInputValues(this, TzTable.Client, 1,
                TzFilter.EmptyFilter | TzClientFilter.GUID | TzClientFilter.code | TzClientFilter.name);
            if (err != TzCommandError.OK)
                return err;

            TzDataRow client = new TzDataRow(TzTable.Client);
            client.Import(ds_in.Tables[TzTableProvider.Instance.GetTableName(TzTable.Client)].Rows[0]);
            Guid clientGuid = client[TzClientFilter.GUID].GuidValue;
            string name = client[TzClientFilter.name].StringTrimValue;

            // nur ein Mandant des Benutzers (der Systembenutzer darf alle)
            if (!IsSysLogin && !GetUserClients().Rows.Cast<TzDataRow>().Any(r => r[TzClientFilter.GUID].GuidValue == clientGuid))
                return TzCommandError.ClientNotExists;
            int clientID;
            DradeRen db = sqlHelper.FindDB(clientGuid, out clientID);
            if (db == null)
                return TzCommandError.ClientNotExists;
            if (sqlHelper.ClientCache.Clients.Any(r => r[TzClientFilter.GUID].GuidValue != clientGuid
                && r[TzClientFilter.name].StringTrimValue.Equals(name, StringComparison.OrdinalIgnoreCase)))
                return TzCommandError.CLIENT_NAME_ALLREADY_EXISTS;

            err = sqlHelper.InitSQL(db);
            if (err != TzCommandError.OK)
                return err;

            TzDBManager dbm = new TzDBManager(this, false);
            dbm.Table = TzTable.Client;
            client[TzClientFilter.ID].Value = clientID;
            client[TzClientFilter.lastTimestamp].Value = DateTime.Now;
            client[TzClientFilter.modifyDate].Value = DateTime.Now;
            dbm.DataRow = client;
            dbm.UpdFlt = dbm.UpdFlt.All ^ TzClientFilter.clientID ^ TzClientFilter.GUID ^ TzClientFilter.version
                ^ TzClientFilter.userFID ^ TzClientFilter.creationDate ^ TzClientFilter.backupTS ^ TzClientFilter.xmlBackupState
                ^ TzClientFilter.verificationVersion ^ TzClientFilter.buildNumber ^ TzClientFilter.passKey;
            dbm.SelFlt = dbm.SelFlt.All;
            // wie der Cache (ClientHelper.SelectClientsForCache): mit der Leitwährung des Mandanten
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzClientFrnFilter.currencyCode;
            dbm.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, clientID, true);
            DataTable saved;
            err = dbm.dbUpdate(out saved);
            if (err != TzCommandError.OK)
                return err;

            // Mandanteneigenschaften (015 TzFormClientDetail): die Vorgaben (Land, Leitwährung, Sprache, freie Nummern,
            // Tageskurse, ISO-Prüfung, Skonto-Gutschriften) kommen als verknüpfte Felder der Zeile Client und stehen in IsDefault
            if (ds_in.Tables[TzTableProvider.Instance.GetTableName(TzTable.Client)].Columns.Contains("currencyFID"))
            {
                TzDBManager defaults = new TzDBManager(this, false);
                defaults.Table = TzTable.IsDefault;
                defaults.DataRow[TzIsDefaultFilter.defCountryFID].Value = client[TzClientFrnFilter.defCountryFID].Value;
                defaults.DataRow[TzIsDefaultFilter.defCurrencyFID].Value = client[TzClientFrnFilter.defCurrencyFID].Value;
                defaults.DataRow[TzIsDefaultFilter.defLanguageFID].Value = client[TzClientFrnFilter.defLanguageFID].Value;
                defaults.DataRow[TzIsDefaultFilter.useDebtorFreePartyNum].Value = client[TzClientFrnFilter.useDebtorFreePartyNum].Value;
                defaults.DataRow[TzIsDefaultFilter.useDebtorFreeInvoiceNum].Value = client[TzClientFrnFilter.useDebtorFreeInvoiceNum].Value;
                defaults.DataRow[TzIsDefaultFilter.useCreditorFreePartyNum].Value = client[TzClientFrnFilter.useCreditorFreePartyNum].Value;
                defaults.DataRow[TzIsDefaultFilter.useCreditorFreeInvoiceNum].Value = client[TzClientFrnFilter.useCreditorFreeInvoiceNum].Value;
                defaults.DataRow[TzIsDefaultFilter.updateRate].Value = client[TzClientFrnFilter.updateRate].Value;
                defaults.DataRow[TzIsDefaultFilter.controlMDISO].Value = client[TzClientFrnFilter.controlMDISO].Value;
                defaults.DataRow[TzIsDefaultFilter.autoDiscountCreditNote].Value = client[TzClientFrnFilter.autoDiscountCreditNote].Value;
                defaults.UpdFlt = defaults.UpdFlt.Empty | TzIsDefaultFilter.defCountryFID | TzIsDefaultFilter.defCurrencyFID
                    | TzIsDefaultFilter.defLanguageFID | TzIsDefaultFilter.useDebtorFreePartyNum | TzIsDefaultFilter.useDebtorFreeInvoiceNum
                    | TzIsDefaultFilter.useCreditorFreePartyNum | TzIsDefaultFilter.useCreditorFreeInvoiceNum | TzIsDefaultFilter.updateRate
                    | TzIsDefaultFilter.controlMDISO | TzIsDefaultFilter.autoDiscountCreditNote;
                defaults.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.Equal, clientID, true);
                err = defaults.dbUpdate();
                if (err != TzCommandError.OK)
                    return err;
            }

            // Mandanteneigenschaften (015 TzFormClientDetail): die mitgeschickte Mandantenkonfiguration (ClientConfig)
            err = SaveClientConfig(clientID);
            if (err != TzCommandError.OK)
                return err;

            err = ClientHelper.RefreshClientCache(this, clientGuid, null, null, db);
            if (err != TzCommandError.OK)
                return err;
            AddOutTable(saved);
            return TzCommandError.OK;
        }

        #endregion
    }
}
