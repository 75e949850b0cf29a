using System;
using IxtaVik;
using JalraRex.SqlQueries;

namespace JalraRex
{
	/// <summary>
	/// Datensicherung einer Datenbank (DBBackup), aus Classes/TzNetClient.cs hierher geteilt; der Rest jener Datei ist noch
	/// nicht im Build. Geändert: ReindexShrinkDB in der Form von SQLQUERIES/SQLServerQueries.cs (ohne Ergebnisse)
	/// </summary>
	public partial class TzNetClient
	{
		internal TzCommandError DBBackup(DradeRen db, ref string backupPath, out string msg, out string size, bool allowRemote = false, string subDir = null, bool allowOverwrite = true, bool useZip = false, bool? reindex = true) {
			var rslt = TzCommandError.ceNone;
			msg = null;
			size = null;

			try {

				if (reindex == null) {
					reindex = InstanceSettings.AutoShrinkDB;
				}

				//Получаем БД из кэша. Это значительно быстрее чем выполнять запрос к БД.
				db = sqlHelper.GetDB(db.ID, true);
				if (db == null) {
					rslt = TzCommandError.ceDBNotFound;
					return rslt;
				}

				if (reindex.HasTrue()) {
					rslt = SQLServerQueries.ReindexShrinkDB(this, db, reindex: true, clearPool: true, withResults: false);
					if(rslt != TzCommandError.ceNone) {
						return rslt;
					}
				}

				using (TzSQLManager dbm = new TzSQLManager()) {
					msg = dbm.Connect(db.Instance, db.SSPI, db.Login, db.Password);
					if (msg != null) {
						rslt = TzCommandError.ceSQLError;
						return rslt;
					}

					db.IsLocal = dbm.isLocal;
					if (!db.IsLocal && !allowRemote) {
						rslt = TzCommandError.ceCanNotBackupRestoreRemoteDatabase;
						return rslt;
					}

					msg = dbm.BackupDB(database: db.Database, backupPath: backupPath, subDirectory: subDir, allowOverwrite: allowOverwrite, useZip: useZip);
					if (msg != null) {
						rslt = TzCommandError.ceSQLError;
						return rslt;
					}

					size = dbm.backupSize;
					backupPath = dbm.backupPath;

					dbm.Disconnect();
				}
			}
			catch (Exception ex) {
				TzServer.LogException(null, ex);
				if (rslt == TzCommandError.ceNone) {
					rslt = TzCommandError.ceImpossible;
				}
			}
			finally {
				if (string.IsNullOrEmpty(msg) && rslt != TzCommandError.ceNone) {
					msg = TzLocalization.GetEnumText(rslt);
				}
				if (!string.IsNullOrEmpty(msg)) {
					AddErrorMessage(msg);
				}
			}
			return rslt;
		}
	}
}
