using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Monatssalden der Konten eines Mandanten zwischen zwei Daten, die Daten der Kennzahlenformeln (CMD_FR_TREE_GET_DATA,
    /// 024 TzClientManager.LoadFrTreeData), aus TzNetClient.cs dieses Ordners hierher verschoben.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllGetFRTreeViewData()
        {
            TzCommandError error = CheckOnInputValues(ds_in, "FrTree", 1, new object[] { "clientGUID", "System.Guid", "dateFrom", "System.DateTime", "dateUntil", "System.DateTime" });

            if (error != TzCommandError.Successful)
                return error;

            Guid clientGUID = (Guid)ds_in.Tables["FrTree"].Rows[0]["clientGUID"];
            DateTime dateFrom = (DateTime)ds_in.Tables["FrTree"].Rows[0]["dateFrom"];
            DateTime dateUntil = (DateTime)ds_in.Tables["FrTree"].Rows[0]["dateUntil"];

            int dbid = -1;
            var client = sqlHelper.FindDB(clientGUID, out dbid);
            var retVal = sqlHelper.InitSQL(client);
            if (retVal != TzCommandError.Successful) return retVal;
            DataTable dt;
            retVal = GetMonthlyAccountBalances(dbid, dateFrom, dateUntil, false, out dt);
            if (retVal != TzCommandError.Successful) return retVal;
            this.AddOutTable(dt);
            return retVal;
        }
    }
}
