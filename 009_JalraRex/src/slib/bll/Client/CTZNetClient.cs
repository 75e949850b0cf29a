using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalraRex.Utils;
using IxtaVik;

namespace JalraRex
{
    public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
    {
        #region Client
        //*****************************************************************************
        //*****************************************************************************
        internal TzCommandError bllDeleteProject()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "CostCenter", -1,
                    "costCenterID", typeof(Int32)
                );

            if (error != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["CostCenter"];
            TzRemover remover = new TzRemover(inTable);

            error = remover.Remove(this, ds_out);

            if (error != TzCommandError.None)
                return error;
            ds_out.Tables.Add(inTable.Copy());

            return TzCommandError.None;
        }

        internal TzCommandError bllGetAssignedUsers()
        {
            TzCommandError error;

            if ((error = CheckOnInputValues(ds_in, "Client", 1,
                "GUID", typeof(Guid)
                )) != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["Client"];
            Guid clientGuid = (Guid)inTable.Rows[0]["GUID"];
            var userClients = sqlHelper.UserClientCache.UserClients
                .Where(x => x[TzUserClientFrnFilter.ClientGUID].GuidValue == clientGuid)
                .OrderBy(x => x[TzUserClientFrnFilter.AppLoginIgnoreCase].StringTrimValue)
                .ToList();

            TzDataTable userClientTable = new TzDataTable(TzTable.AppLogin);

            foreach (var userClient in userClients)
            {
                userClientTable.Rows.Add(userClient);
            }

            AddOutTable(userClientTable.Export(TzFilter.EmptyFilter | TzUserClientFrnFilter.AppLoginIgnoreCase));

            return error;
        }

        #endregion

        #region ClientList

        //*****************************************************************************

        internal TzCommandError GetDBStoragesAndClients()
        {

            List<TzDataRow> clients;
            List<DradeRen> dbStorages;
            List<String> instances;
            GetDBStoragesAndClients(Login, out clients, out dbStorages, out instances);


            DataTable dbTable = ds_out.Tables.Add("DB");
            dbTable.Columns.Add("instance", typeof(string));
            dbTable.Columns.Add("database", typeof(string));
            DataTable instanceTable = ds_out.Tables.Add("Instance");
            instanceTable.Columns.Add("name", typeof(string));

            var outFilter = TzFilter.EmptyFilter
                | TzClientFilter.ID
                | TzClientFilter.Name
                | TzClientFilter.POP3ServerReceivePort
                | TzClientFilter.Validity
                | TzClientFrnFilter.GUID
            ;

            var clientTable = new TzDataTable(TzTable.Client).Export(outFilter);
            AddOutTable(clientTable);

            foreach (var client in clients)
                client.ExportToDataRow(clientTable, outFilter);

            foreach (var instance in instances)
            {
                instanceTable.Rows.Add(instance);
            }

            foreach (var db in dbStorages)
            {
                dbTable.Rows.Add(db.Instance, db.Database);
            }
            return err;
        }

        internal TzCommandError bllClientWizard()
        {
            return GetDBStoragesAndClients();
        }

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

            dbManager.SelFlt = dbManager.SelFlt.All
                ^ TzClientFilter.IsSimpleMode
                ^ TzClientFilter.IsClientChanges;

            dbManager.FrnFlt = dbManager.FrnFlt.Empty
                | TzClientFrnFilter.LastSuccessDac
                | TzClientFrnFilter.LastAccessDate
                | TzClientFrnFilter.LastAccessLogin
                | TzClientFrnFilter.AccessCount
                | TzClientFrnFilter.IsUserAssigned
                | TzClientFrnFilter.IsSimpleMode
                | TzClientFrnFilter.IsPowerMode
                | TzClientFrnFilter.IsAccounting
                | TzClientFrnFilter.isError
                | TzClientFrnFilter.IsArchive
                | TzClientFrnFilter.IsPersonal;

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
            dbManager.SelFlt = dbManager.SelFlt.Empty
                | TzCurrencyFilter.Active
                | TzCurrencyFilter.Code
                | TzCurrencyFilter.IsDefaultIsPlanning;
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
            dbManager.Order.Add(TzFiscalYearFilter.LastDate, SortOrder.DescendingNullFirst);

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
            dbManager.SelFlt = dbManager.SelFlt.Empty
                | TzIsDefaultFilter.IsDefault
                | TzIsDefaultFilter.MachineID
                | TzIsDefaultFilter.AppLoginIgnoreCase
                | TzIsDefaultFilter.LastDate
                | TzIsDefaultFilter.CreateDate
                | TzIsDefaultFilter.GUID
                | TzIsDefaultFilter.SrcGUID
                | TzIsDefaultFilter.ParamString;

            dbManager.Criteria.Add(TzIsDefaultFilter.ClientGUID, TzSQLOperator.Equal, clientID, true);

            err = dbManager.dbSelect(out cfgTable);
            if (err != TzCommandError.None)
                return err;

            if (cfgTable.Rows.Count > 0)
                clientConfigString = ConfigHelper.ExtractConfigString(cfgTable, "");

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
