using IxtaVik;
using JalraRex.Utils;
using System;
using System.Data;

namespace JalraRex
{
    public static partial class OnDefaultsManager
    {
        // GetDefaults: nach OnDefaultsManager.Get.cs verschoben

        // SaveDefaults: nach OnDefaultsManager.Save.cs verschoben (im Build)

    internal static TzCommandError CopyDefaults(TzNetClient TZ_CI)
    {

      // check for default client id
      // -------------------------------
      DataTable dtIn = TZ_CI.ds_in.Tables["DefaultsSettings"];
      TzCommandError comErr = SQLTransaction.CheckOnInputValues(TZ_CI.ds_in, "DefaultsSettings", 1, "sourceClientGuid", "System.Guid");
      if (comErr != TC.tzOK)
        return comErr;
      // assign all the variables needed
      // now we start to assign them ...

      var sourceClientGuid = (Guid)dtIn.Rows[0]["sourceClientGuid"];
      var targetClientGuid = TZ_CI.ClientGUID;

      comErr = CopyDefault(false, TZ_CI, sourceClientGuid, TZ_CI.ClientID, targetClientGuid);
      if (comErr != TC.tzOK)
        return comErr;

      return GetDefaults(TZ_CI);
    }

    /// <summary>
    /// Copy the Defaults of a existing client in the existing one
    /// </summary>
    public static TzCommandError CopyDefault(bool ignoreErrors, TzNetClient TZ_CI, Guid sourceClientGuid, int targetClientID, Guid targetClientGuid, IDBManager targetDbm = null)
    {
      using (DataSet ds = new DataSet())
      {
        TzDefaultsManager dm = new TzDefaultsManager(TZ_CI);

        TzCommandError comErr = dm.PrepareDefaults(false, sourceClientGuid, targetClientID, targetClientGuid, ds, targetDbm);
        if (comErr != TC.tzOK)
          return comErr;

        TzDataManager dMan = new TzDataManager(TZ_CI, false);
        dMan.ignoreErrors = ignoreErrors;
        comErr = dMan.ImportDefaults(ds, targetClientID);

        return comErr;
      }
    }
  }
}
