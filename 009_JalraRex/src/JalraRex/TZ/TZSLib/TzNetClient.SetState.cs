using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IxtaVik;
using defaults = IxtaVik.TzTypesSettings;

namespace JalraRex
{
    /// <summary>
    /// Server starten und anhalten (Server-Agent 013: CMD_SYSTEM_SERVER_STATE_SET), aus JalraRex/TZ/TZSLib/TzNetClient.cs hierher
    /// geteilt: die übrige Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSetState()
        {
            TzCommandError err = TzCommandError.ecNone;

            if(!ds_in.Tables.Contains("ServerState"))
                return ErrorHelper.InvalidInputTableName("ServerState");

            var dataTable = ds_in.Tables["ServerState"];
            if (dataTable.Rows.Count == 0)
                return ErrorHelper.InvalidInputRowsCount(dataTable,  1);

            if(!dataTable.Columns.Contains("state"))
                return ErrorHelper.InvalidInputFieldName(dataTable, "state");


            if ((bool) dataTable.Rows[0]["state"])
            {
                if (Server.IsInitServer)
                    return TzCommandError.ecATLAS_SERVER_BUZZY;
                
                QueueMethod(
                    (e, o) =>
                    {
                        if (e == TzCommandError.ecNone)
                            Server.Start();
                    }, null);
            }
            else
            {
                QueueMethod(
                    (e, o) =>
                    {
                        if (e == TzCommandError.ecNone)
                            Server.Stop();
                    }, null);
            }

            return err;
        }
    }
}
