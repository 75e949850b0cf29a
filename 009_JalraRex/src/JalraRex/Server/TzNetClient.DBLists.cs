using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenbanken des Server-Agenten (013 AlmeDex TzFormMain): Mandanten und Benutzer einer Datenbank (CMD_SYSTEM_DB_CLIENTS,
    /// CMD_SYSTEM_DB_USERS, aus TZ_SLIB/TzNetClient.cs verschoben), Reorganisieren und Verkleinern (CMD_SYSTEM_REINDEX_SHRINK_DB,
    /// aus JalraRex/TZ/TZSLib/TzNetClient.cs verschoben), Löschen (CMD_SYSTEM_DB_DELETE, aus Obbenix_Utilities/net/TzNetClient.cs verschoben)
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetDBClients()
        {
            DBClientsQueryData queryData = new DBClientsQueryData();
            try
            {
                err = queryData.ServerRead(readQuery);
                if (err != TzCommandError.OK)
                {
                    return err;
                }

                queryData.clients = sqlHelper.ClientCache.Where(c => TzIxtaVikHelper.EqualNoCase(c[TzClientFrnFilter.dbID].StringTrimValue, queryData.dbID)).OrderBy(x => x[TzClientFilter.name].StringTrimValue).ToList();

                return err;
            }
            finally
            {
                queryData.err = err;
                queryData.ServerSend(sendQuery);
            }
        }
        internal TzCommandError bllGetDBUsers()
        {
            DBUsersQueryData queryData = new DBUsersQueryData();
            try
            {
                err = queryData.ServerRead(readQuery);
                if (err != TzCommandError.OK)
                {
                    return err;
                }
                queryData.users = sqlHelper.GetDBUsersByDBID(queryData.dbID).Select(x => x.Row).ToList();
                return err;
            }
            finally
            {
                queryData.err = err;
                queryData.ServerSend(sendQuery);
            }
        }

        internal TzCommandError bllReindexShrinkDB()
        {
            DradeRen dBCache = null;
            var cmdData = new ShrinkDBQueryData();
            try
            {
                if ((err = cmdData.ServerRead(readQuery)) > 0) return err;

                dBCache = sqlHelper.GetDB(cmdData.dbID);
                if (dBCache == null)
                {
                    return err = TzCommandError.ecATLAS_DB_DOES_NOT_EXIST;
                }

                return err = SqlQueries.SQLServerQueries.ReindexShrinkDB(this, dBCache);
            }
            finally
            {
                cmdData.err = err;
                if (dBCache != null)
                {
                    cmdData.dbSize = dBCache.DatabaseSize;
                    cmdData.errMessage = dBCache.Message;
                    cmdData.countClients = dBCache.CountClients;
                    cmdData.countUsers = dBCache.CountUsers;
                }

                cmdData.ServerSend(sendQuery);
            }
        }

        internal TzCommandError bllDBDelete() {
            var queryData = new DeleteDBQueryData();
            try {
                TzCommandError result;
                if ((err = result = queryData.ServerRead(readQuery)) != TzCommandError.None) {
                    return result;
                }
                string message;
                err = DBDelete(queryData.db, queryData.unregisterDB, out message);
                if (err != TzCommandError.None) {
                    if (message != null) {
                        AddErrorMessage(message, null, null);
                    }
                }
                return result = err;
            } finally {
                queryData.err = err;
                queryData.ServerSend(sendQuery);
            }
        }
    }
}
