using System.Collections.Generic;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Server in den Demo-Modus oder zurück in den lizenzierten schalten (CMD_SYSTEM_SET_SERVER_MODE, 015 Menü Datei "Switch to
    /// Demo Mode"/"Switch to Licensed Mode"), aus JalraRex/Commands/TzNetClientImpl/TzNetClientCommands.cs verschoben.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSetServerMode()
        {
            TzCommandError error = TzCommandError.NONE;
            bool isDemo = (bool)ds_in.Tables["Settings"].Rows[0]["isDemo"];
            List<INetClient> users = Server.GetLoginedClients(null);
            if (isDemo && users.Count > 1)
                return TzCommandError.ERR_SHOWCASE_LOGINED_USERS;
            QueueMethod(
                (e, x) =>
                {
                    if (e == TzCommandError.NONE)
                        Server.DemoMode((bool)x);
                }
                , isDemo);

            return error;
        }
    }
}
