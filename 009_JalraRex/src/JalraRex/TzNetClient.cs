/*
 * Shrinks one database through a SQL Server reindex-and-shrink query, announcing start and finish
 * to system clients and logging the outcome.
 */
using System;
using JalraRex.SqlQueries;
using IxtaVik;

namespace JalraRex
{
  public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
  {

    #region Misc

    #region AutoShrinkDB

    private void AutoShrinkDB(DradeRen db)
    {
      Server.SendToSysClients($"AutoShrink database '{db.ID}' ...");
      TzServer.LogMessage(null, $"AutoShrink DB {db.ID} ...");
      TzCommandError er = SQLServerQueries.ReindexShrinkDB(this, db, true, true);
      TzServer.LogMessage(null, $"AutoShrink DB {db.ID} Result: {(er == TzCommandError.OK ? "OK" : TzLocalization.GetEnumText(er))}");
      // Sent whatever the result, so clients see completion even when the error is not OK; only
      // the log shows failure.
      Server.SendToSysClients($"AutoShrink database '{db.ID}' completed");
    }
    #endregion

    #endregion
  }
}   //namespace JalraRex
