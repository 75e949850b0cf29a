using System;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Sicherung der SQL-Datenbanken über den Server (Agent: TzBackupDBControl, CMD_SYSTEM_DB_BACKUP_BATCH)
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
					rslt = SqlQueries.SQLServerQueries.ReindexShrinkDB(this, db, reindex: true, clearPool: true, withResults: false);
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

		internal TzCommandError bllDBBackupBatch() {
			if (!IsSysLogin && !Access(TzAccessArea.Settings, TzAccessMethod.AccessAllData)) {
				return TzCommandError.TzLoginFaild_NoAccess;
			}
			TzDBSettings settings = null;
			var settingsTable = ds_in.Tables["Settings"];
			if (settingsTable == null || settingsTable.Rows.Count != 1 || !settingsTable.Columns.Contains("dbSettings") || settingsTable.Rows[0].IsNull("dbSettings")) {
				settings = new TzDBSettings();
			} else {
				settings = TzDBSettings.SettingsFromXML(settingsTable.Rows[0]["dbSettings"].ToString());
			}
			bool hCnt = false;
			string message;
			foreach (var server in settings.Servers) {
				if (server.Checked) {
					foreach (var db in server.Databases) {
						if (!db.Checked) {
							continue;
						}
						hCnt = true;
						try {
							using (var q = CreateQuery(TzCommand.None)) {
								q.Cmd = TzCommand.DBBackupBatch;
								q.QueryType = TzQueryType.Message;
								q.Result = TzCommandError.None;
								var table = q.DS.Tables.Add("DB");
								table.Columns.Add("dbID", typeof(string));
								table.Columns.Add("state", typeof(bool));
								table.Columns.Add("path", typeof(string));
								table.Columns.Add("msg", typeof(string));
								table.Rows.Add(db.ID, false, db.BackupPath, string.Empty);
								SendQuery(q);
							}
							TzServer.LogMessage(null, "Backup DB " + db.ID + " ...", 1);
							string path = db.BackupPath;
							string size;
							err = DBBackup(db, ref path, out message, out size, true, (settings.UseDateSubdir ? settings.SubDir : null), settings.AllowOverwrite, settings.UseZip, true);
							TzServer.LogMessage(null, "Backup DB " + db.ID + " Result: " + (err == TzCommandError.None ? "OK" : message), 1);
							db.Error = err;
							db.Message = message;
							db.BackupPath = path;
							db.BackupSize = size;
						} catch (ThreadAbortException) {
							throw;
						} catch (System.Exception ex) {
							message = ex.GetBaseException().Message;
							db.Error = TzCommandError.FailToSaveServerSettings;
							db.Message = message;
						} finally {
							if (db.Error == TzCommandError.None) {
								string backup = db.BackupPath.Substring(server.BackupPath.Length + 1);
								if (db.Backups.Find(b => b == backup) == null) {
									db.Backups.Add(backup);
								}
							}
							using (var q = this.CreateQuery(TzCommand.None)) {
								q.Cmd = TzCommand.DBBackupBatch;
								q.QueryType = TzQueryType.Message;
								q.Result = db.Error;
								var table = q.DS.Tables.Add("DB");
								table.Columns.Add("dbID", typeof(string));
								table.Columns.Add("state", typeof(bool));
								table.Columns.Add("path", typeof(string));
								table.Columns.Add("msg", typeof(string));
								table.Rows.Add(db.ID, true, db.BackupPath, (db.Error == TzCommandError.None ? "OK" : db.Message));
								SendQuery(q);
							}
						}
						err = TzCommandError.None;
					}
				}
			}
			if (!hCnt) {
				return TzCommandError.InvalidBackupParameter;
			}
			var resTable = ds_out.Tables.Add("Result");
			resTable.Columns.Add("dbSettings", typeof(string));
			resTable.Rows.Add(settings.ToXML(new[] { TzSettingsKey.Backup, TzSettingsKey.Status }));
			return TzCommandError.None;
		}
	}
}
