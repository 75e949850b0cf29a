using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace IxtaVik
{
  #region Интерфейс IDBQueryManager

  /// <summary>
  /// Интерфейс для взаимодействия с IQueryManager.
  /// Интерфейс нужен для того чтобы скрыть этот функционал в IQueryManager, сделать для 
  /// внешнего IQueryManager только IDBQueryManager-ом. Это может быть важно для защиты 
  /// от внешних вторжений в систему, LicensedAppClient выставляется наружу через net и IDBQueryManager 
  /// становится безопаснее, так как эти функции перестают быть удаленно вызываемыми.  
  /// </summary>
  [ComVisible(false)]
  public interface IDBQueryManager : IQueryManager
  {
    List<string> GetSQLInstances(bool useCache, out string msg);
    List<string> GetSQLDatabases(DradeRen db, out string dbPath, out string backupPath, out bool? isLocal, out string msg);
    TzCommandError CheckDB(DradeRen db, out string msg);
    bool CreateDB(DradeRen db, out string msg);
    bool DeleteDB(DradeRen db, out string msg);
    bool CheckConnectionToDB(DradeRen db, out string msg);
  }
  #endregion Интерфейс IDBQueryManager
}
