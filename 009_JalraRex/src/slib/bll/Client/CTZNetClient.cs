/*
 * Lists the users assigned to a client, as one part of the partial TzNetClient class. The command
 * reads a client GUID from the "Client" table of ds_in and selects the matching user-client
 * entries from sqlHelper's in-memory cache. It sorts them by trimmed login and hands them back
 * through AddOutTable.
 */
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
        // bllDeleteProject (CMD_PROJECT_DELETE): nach CTZNetClient.CostCenter.cs verschoben

        internal TzCommandError bllGetAssignedUsers()
        {
            TzCommandError error;

            // If validation fails, its error is returned at once and no output table is added.
            if ((error = CheckOnInputValues(ds_in, "Client", 1,
                "GUID", typeof(Guid)
                )) != TzCommandError.None)
                return error;

            DataTable inTable = ds_in.Tables["Client"];
            // Only the first row's GUID is used, so any further rows are ignored.
            Guid clientGuid = (Guid)inTable.Rows[0]["GUID"];
            // The cached entries are filtered and sorted in memory with LINQ, without querying the
            // database.
            var userClients = sqlHelper.UserClientCache.UserClients
                .Where(x => x[TzUserClientFrnFilter.ClientGUID].GuidValue == clientGuid)
                .OrderBy(x => x[TzUserClientFrnFilter.AppLoginIgnoreCase].StringTrimValue)
                .ToList();

            TzDataTable userClientTable = new TzDataTable(TzTable.AppLogin);

            foreach (var userClient in userClients)
            {
                userClientTable.Rows.Add(userClient);
            }

            // The export filter is the bitwise OR of EmptyFilter and AppLoginIgnoreCase.
            AddOutTable(userClientTable.Export(TzFilter.EmptyFilter | TzUserClientFrnFilter.AppLoginIgnoreCase));

            // Here error still holds TzCommandError.None from the passed check, so success is
            // returned.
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
