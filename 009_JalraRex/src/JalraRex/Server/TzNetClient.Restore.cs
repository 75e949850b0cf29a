using System;
using System.IO;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Wiederherstellung der SQL-Datenbanken über den Server (Agent: TzRestoreDBControl, CMD_SYSTEM_DB_RESTORE_BATCH)
	/// </summary>
	public partial class TzNetClient
	{
		/// <summary>
		/// Stellt eine Datenbank aus einer Sicherungsdatei wieder her (aus JalraRex/Classes/TzNetClient.cs).
		/// checkIsServerRunning: eine Datenbank, die der laufende Server noch bedient, wird nicht überschrieben
		/// (bllDBRestore deaktiviert sie vorher).
		/// </summary>
		internal TzCommandError DBRestore(DradeRen db, string backupPath, bool checkIsServerRunning, out string msg, bool allowRemote = false) {
			var rslt = TzCommandError.ceNone;
			msg = null;
			try {
				if (checkIsServerRunning && TzServer.Instance != null && TzServer.Instance.IsRunning) {
					var served = InstanceSettings.DBSettings.GetDB(db.ID);
					if (served != null && !served.IsInactive) {
						rslt = TzCommandError.SERVER_STOPPED_BEFORE_RESTORE_DATABASE;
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
						rslt = TzCommandError.ceCanNotRestoreRemoteDatabase;
						return rslt;
					}

					string tempPath = null;
					try {
						// Liegt die Sicherung in einem entfernten Sicherungsordner, wird sie zuerst in eine lokale
						// temporäre Datei kopiert (der lokale SQL-Server liest keine fremden Freigaben); diese wird danach gelöscht.
						if (db.IsLocal && db.Server != null && db.Server.BackupPath != db.Server.BackupDirectory) {
							tempPath = backupPath;
							backupPath = TzTypesSettings.GetTempFileName(false);
							File.Copy(tempPath, backupPath, true);
						}

						msg = dbm.RestoreDB(db.Database, backupPath);
						if (msg != null) {
							rslt = TzCommandError.ceSQLError;
							return rslt;
						}
					}
					finally {
						// Die zur Sicherung angelegte temporäre Datei löschen
						if (!string.IsNullOrEmpty(tempPath) && !TzUtils.DeleteFile(backupPath, false, false)) {
							TzServer.LogMessage("", "Can't delete temp backup file " + backupPath, TzLoggerSeverity.Error);
						}
					}
					dbm.Disconnect();
				}
			}
			finally {
				if (string.IsNullOrEmpty(msg) && rslt != TzCommandError.ceNone) {
					msg = TzLocalization.GetEnumText(rslt);
				}
			}
			return rslt;
		}

		/// <summary>
		/// Zeile des Fortschritts an den Agenten (Cmd Restore, Tabelle DB: dbID, state, path, msg)
		/// </summary>
		void SendRestoreState(DradeRen db, bool finished, TzCommandError result, string msg) {
			using (var q = CreateQuery(TzCommand.None)) {
				q.Cmd = TzCommand.Restore;
				q.QueryType = TzQueryType.Message;
				q.Result = result;
				var table = q.DS.Tables.Add("DB");
				table.Columns.Add("dbID", typeof(string));
				table.Columns.Add("state", typeof(bool));
				table.Columns.Add("path", typeof(string));
				table.Columns.Add("msg", typeof(string));
				table.Rows.Add(db.ID, finished, db.BackupPath, msg ?? string.Empty);
				SendQuery(q);
			}
		}

		internal TzCommandError bllDBRestoreBatch() {
			if (!IsSysLogin && !Access(TzAccessArea.Restore, TzAccessMethod.AccessAllData)) {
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
				if (!server.Checked) {
					continue;
				}
				foreach (var db in server.Databases) {
					if (!db.Checked || db.RestoreAction == TzRestoreDBAction.None || string.IsNullOrEmpty(db.BackupPath)) {
						continue;
					}
					hCnt = true;
					try {
						SendRestoreState(db, false, TzCommandError.None, null);
						TzServer.LogMessage(null, "Restore DB " + db.ID + " from " + db.BackupPath + " ...", 1);
						err = DBRestore(db, db.BackupPath, true, out message, true);
						TzServer.LogMessage(null, "Restore DB " + db.ID + " Result: " + (err == TzCommandError.None ? "OK" : message), 1);
						db.Error = err;
						db.Message = err == TzCommandError.None ? string.Empty : message;
					} catch (ThreadAbortException) {
						throw;
					} catch (Exception ex) {
						db.Error = TzCommandError.ceSQLError;
						db.Message = ex.GetBaseException().Message;
					} finally {
						SendRestoreState(db, true, db.Error, db.Error == TzCommandError.None ? "OK" : db.Message);
					}
					err = TzCommandError.None;
				}
			}
			if (!hCnt) {
				return TzCommandError.SQL_RESTORE_NO_DATA;
			}
			var resTable = ds_out.Tables.Add("Result");
			resTable.Columns.Add("dbSettings", typeof(string));
			resTable.Rows.Add(settings.ToXML(new[] { TzSettingsKey.withBackupPath, TzSettingsKey.withBackupInfo, TzSettingsKey.withRestoreAction }));
			return TzCommandError.None;
		}
	}
}
