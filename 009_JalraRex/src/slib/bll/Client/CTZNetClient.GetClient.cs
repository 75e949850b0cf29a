using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Daten eines Mandanten für die Mandanteneigenschaften des Clients (CMD_CLIENT_GET, 015 TzFormClientDetail),
    /// aus CTZNetClient.cs hierher verschoben: der Rest jener Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        #region Client

        //*****************************************************************************
        /// <summary>
        /// Returns client data
        /// </summary>
        /// Required Parameters
        /// <param name="DS_In/"Client"/"GUID">Guid for the client record</param>
        /// Output
        /// <param name="DS_Out/"Client">Client data</param>
        internal TzCommandError bllGetClient()
        {
            DataSet ds_in = this.ds_in;
            DataSet ds_out = this.ds_out;
            if ((err = CheckOnInputValues(ds_in, "Client", 1, "GUID", typeof(Guid))) != TzCommandError.None)
                return err;

            DataTable in_table = ds_in.Tables["Client"];
            Guid clientGuid = (Guid)in_table.Rows[0]["GUID"];

            if (ClientGUID != Guid.Empty)
            {
                err = sqlHelper.InitSQL(
                       null,
                       null,
                       true, null, false, false,
                       true, null, true, false,
                       null, false, null, true
                   );
                if (err != TzCommandError.None)
                    return err;
                err = SaveClientConfig();
                if (err != TzCommandError.None)
                    return err;

                if (ClientGUID != clientGuid)
                {
                    err = sqlHelper.DoneSQL(err);
                    if (err != TzCommandError.None)
                        return err;

                }
            }

            int clientID;
            DradeRen db = sqlHelper.FindDB(clientGuid, out clientID);

            if (db == null)
                return TzCommandError.NotExistsActiveClient;

            err = sqlHelper.InitSQL(
                db,
                null,
                true, false, false, false,
                true, null, true, false,
                null, false, null, true
            );

            if (err != TzCommandError.None)
                return err;

            TzDBManager dbManager = new TzDBManager(this);
            dbManager.Table = TzTable.Client;

            // Alle Felder des Mandanten; von den verknüpften die, welche die Mandanteneigenschaften zeigen (Vorgaben,
            // Module des Benutzers, Passwort, Ersteller). Die Zugriffsstatistik (LastSuccessDac, LastAccessDate,
            // LastAccessLogin, AccessCount, IsUserAssigned) und IsSimpleMode/IsClientChanges haben in diesem Schema
            // keine Spalte
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.FrnFlt = dbManager.FrnFlt.Empty
                | TzClientFrnFilter.Creator
                | TzClientFrnFilter.KEY_COUNTRY
                | TzClientFrnFilter.KEY_CURRENCY
                | TzClientFrnFilter.KEY_LANGUAGE
                | TzClientFrnFilter.D_USE_FREE_PARTY_NUM
                | TzClientFrnFilter.D_USE_FREE_INVOICE_NUM
                | TzClientFrnFilter.C_USE_FREE_PARTY_NUM
                | TzClientFrnFilter.C_USE_FREE_INVOICE_NUM
                | TzClientFrnFilter.UpdateDailyRates
                | TzClientFrnFilter.ControlISOcodes
                | TzClientFrnFilter.AutoAddDiscountNotes
                | TzClientFrnFilter.IsSimpleMode
                | TzClientFrnFilter.IsPowerMode
                | TzClientFrnFilter.IsAccounting
                | TzClientFrnFilter.IsArchive
                | TzClientFrnFilter.IsPersonal
                | TzClientFrnFilter.UsePassKey;

            dbManager.Criteria.Add(TzClientFilter.ID, TzSQLOperator.Equal, clientID, true);
            dbManager.SetParam(TzFieldParam.CurrentAppLoginIgnoreCase1, TZ_CI.UserID);
            DataTable outTable = null;
            err = dbManager.dbSelect(out outTable);
            if (err != TzCommandError.None)
                return err;

            dbManager.Table = TzTable.Country;
            dbManager.SelFlt = dbManager.SelFlt.All ^ TzCountryFilter.ClientGUID;
            dbManager.Criteria.Add(TzCountryFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);

            DataTable countryTable = null;
            err = dbManager.dbSelect(out countryTable);
            if (err != TzCommandError.None)
                return err;

            dbManager.Table = TzTable.Currency;
            // Währungen haben hier weder "aktiv" noch "Planung": ID, ISO-Code und Name für die Auswahl der Leitwährung
            dbManager.SelFlt = dbManager.SelFlt.Empty
                | TzCurrencyFilter.currencyID
                | TzCurrencyFilter.Code
                | TzCurrencyFilter.name;
            dbManager.Criteria.Add(TzCurrencyFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);
            dbManager.Order.Add(TzCurrencyFilter.Code);

            DataTable currencyTable = null;
            err = dbManager.dbSelect(out currencyTable);
            if (err != TzCommandError.None)
                return err;

            dbManager.Table = TzTable.Language;
            dbManager.SelFlt = dbManager.SelFlt.All ^ TzLanguageFilter.ClientGUID;
            dbManager.Criteria.Add(TzLanguageFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);

            DataTable languageTable = null;
            err = dbManager.dbSelect(out languageTable);
            if (err != TzCommandError.None)
                return err;

            dbManager.Table = TzTable.FiscalYear;
            dbManager.SelFlt = dbManager.SelFlt.Empty
                | TzFiscalYearFilter.DateStart
                | TzFiscalYearFilter.DateEnd;
            dbManager.Criteria.Add(TzFiscalYearFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);
            // aufsteigend nach Beginn: erste Zeile das älteste, letzte das jüngste Geschäftsjahr
            dbManager.Order.Add(TzFiscalYearFilter.DateStart, SortOrder.Ascending);

            TzDataTable fyTable = null;
            err = dbManager.dbSelect(out fyTable);
            if (err != TzCommandError.None)
                return err;

            int maxRowIndex = fyTable.Rows.Count - 1;
            DateTime minDate = fyTable.Rows[0][TzFiscalYearFilter.DateStart].DateTimeValue;
            DateTime maxDate = fyTable.Rows[maxRowIndex][TzFiscalYearFilter.DateEnd].DateTimeValue;

            DataTable minMaxFiscalYear = new DataTable("FiscalYearInfo");
            minMaxFiscalYear.Columns.Add("docdateFrom", typeof(DateTime));
            minMaxFiscalYear.Columns.Add("docdateUntil", typeof(DateTime));

            DataRow dRow = minMaxFiscalYear.NewRow();
            dRow["docdateFrom"] = minDate;
            dRow["docdateUntil"] = maxDate;
            minMaxFiscalYear.Rows.Add(dRow);

            dbManager.Table = TzTable.MandaLink;
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzMandaLinkFilter.ClientID, TzSQLOperator.Equal, clientID, true);

            DataTable mandaTable = null;
            err = dbManager.dbSelect(out mandaTable);
            if (err != TzCommandError.None)
                return err;


            string clientConfigString = String.Empty;

            TzDataTable cfgTable = null;
            dbManager.Table = TzTable.Config;
            // Die Vorgaben des Mandanten (Tabelle IsDefault, hier mit der Konfiguration in defaultValue): alle Felder
            dbManager.SelFlt = dbManager.SelFlt.All;

            dbManager.Criteria.Add(TzIsDefaultFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);

            err = dbManager.dbSelect(out cfgTable);
            if (err != TzCommandError.None)
                return err;

            if (cfgTable.Rows.Count > 0)
                clientConfigString = JalraRex.Utils.ConfigHelper.ExtractConfigString(cfgTable, "");

            DataTable clientTable = new DataTable("Current");
            clientTable.Columns.Add("clientConfigString", typeof(string));

            DataRow cRow = clientTable.NewRow();
            cRow["clientConfigString"] = clientConfigString;
            clientTable.Rows.Add(cRow);

            this.AddOutTable(outTable);
            this.AddOutTable(countryTable);
            this.AddOutTable(currencyTable);
            this.AddOutTable(languageTable);
            this.AddOutTable(minMaxFiscalYear);
            this.AddOutTable(mandaTable);
            this.AddOutTable(cfgTable);
            this.AddOutTable(clientTable);

            return TzCommandError.None;

        }

        #endregion
    }
}
