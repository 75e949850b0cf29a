using System.Data;
using IxtaVik;

namespace JalraRex
{
  /// <summary>
  /// Zustand des Servers für die Systemanmeldung, aus JalraRex/TZ/TZSLib/TzNetClient.cs hierher geteilt: die übrige
  /// Datei ist noch nicht im Build.
  /// </summary>
  public partial class TzNetClient
  {
        internal TzCommandError bllGetState()
        {
            int err = (int)TzCommandError.ecNone;
            var resTbl = new DataTable("ServerState");
            resTbl.Columns.Add("state", typeof(bool));
            resTbl.Columns.Add("isInitServer", typeof(bool));
            var r = resTbl.NewRow();
            r["isInitServer"] = Server.IsInitServer;
            r["state"] = Server.IsRunning;
            resTbl.Rows.Add(r);
            AddOutTable(resTbl);

            return (TzCommandError)err;
        }
  }
}
