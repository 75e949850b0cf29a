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
        // bllGetClient: nach CTZNetClient.GetClient.cs verschoben (im Build, an dieses Schema angepasst)


        #endregion
    }
}
