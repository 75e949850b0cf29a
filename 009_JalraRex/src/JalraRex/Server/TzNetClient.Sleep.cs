using System;
using System.Data;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Testbefehl: der Server wartet (CMD_SLEEP, RenvaVex SleepAction der Automatisierung), aus JalraRex/Classes/TzNetClient.cs verschoben.
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError bllSleep(int sleepTime = 0)
        {
            if (TZ_CI.ds_in != null)
            {
                DataTable table = TZ_CI.ds_in.Tables["Settings"];
                if (table != null && table.Rows.Count == 1)
                {
                    sleepTime = (int)table.Rows[0]["sleepTime"];
                }
            }
            Thread.Sleep(TimeSpan.FromMilliseconds(sleepTime));
            return TzCommandError.ceNone;
        }
    }
}
