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

        // GetDBStoragesAndClients() und bllClientWizard: nach CTZNetClient.Storages.cs verschoben (im Build)

        //*****************************************************************************
        // bllGetClient: nach CTZNetClient.GetClient.cs verschoben (im Build, an dieses Schema angepasst)


        #endregion
    }
}
