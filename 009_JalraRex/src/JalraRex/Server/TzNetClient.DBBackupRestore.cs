using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Sicherung und Wiederherstellung einer einzelnen Datenbank über den Server (026 TzFormDBBackup, TzFormDBRestore:
	/// CMD_SYSTEM_DB_BACKUP, CMD_SYSTEM_DB_RESTORE; die Sicherungsdatei als Anhang "backup"); aus
	/// Obbenix_Utilities/net/TzNetClient.cs hierher verschoben. DBBackup und DBRestore: TzNetClient.Backup.cs, .Restore.cs.
	/// </summary>
	public partial class TzNetClient
	{
		internal TzCommandError bllDBBackup() {
			if (!IsSysLogin && !Access(TzAccessArea.Settings, TzAccessMethod.AccessAllData)) {
				return TzCommandError.TzLoginFaild_NoAccess;
			}

			DradeRen queryDB = new DradeRen();
			if (InstanceSettings.DBSettings.Databases.Count > 0) {
				queryDB.Import(InstanceSettings.DBSettings.Databases[0]);
			}
			if (ClientGUID != Guid.Empty) {
				var cRow = TzSQLHelper.clientCache[ClientGUID];
				if (cRow != null) {
					queryDB = DradeRen.FromID(cRow[TzClientFrnFilter.FrnDBID].StringTrimValue, false);
				}
			}
			bool withDOCs = false;
			bool compressed = false;

			DataTable settings = ds_in.Tables["Settings"];
			if (settings != null && settings.Rows.Count > 0) {
				var row = settings.Rows[0];

				if (settings.Columns.Contains("withDocs")) {
					withDOCs = (bool)row["withDocs"];
				}
				if (settings.Columns.Contains("withCompression")) {
					compressed = (bool)row["withCompression"];
				}
				if (settings.Columns.Contains("dbSettings")) {
					return TzCommandError.ExecuteQueryFaild;
				}
				string instance = queryDB.Instance;
				string database = queryDB.Database;
				if (settings.Columns.Contains("instance")) {
					instance = (string)row["instance"];
				}
				if (settings.Columns.Contains("database")) {
					database = (string)row["database"];
				}
				if (settings.Columns.Contains("login")) {
					queryDB.Login = (string)row["login"];
				}
				if (settings.Columns.Contains("password")) {
					queryDB.Password = (string)row["password"];
				}
				if (settings.Columns.Contains("sspi")) {
					queryDB.SSPI = (bool)row["sspi"];
				}
				if (!(queryDB.Instance == instance && queryDB.Database == database)) {
					queryDB.Instance = instance;
					queryDB.Database = database;
				}
			}

			var pos = TzTypesSettings.GetTempFileFullPath(queryDB.Database + ".backup", true);
			string message;
			string size;
			TzCommandError result = DBBackup(queryDB, ref pos, out message, out size, false, null, true, false, true);
			if (result == TzCommandError.None) {
				var sources = new List<string> {
					pos
				};
				if (withDOCs) {
					string rootFolder = OnTransactionFileManager.ArchiveRootFolder(Server.Settings.Current.ArchivePath);
					if (!string.IsNullOrEmpty(rootFolder)) {
						sources.Add(rootFolder);
					}
				}
				if (compressed) {
					pos = Path.ChangeExtension(pos, ".zip");
					TzUtils.ZipAll(1, sources.ToArray(), pos, null, null, true);
					TzUtils.DeleteFiles(sources.ToArray());
				}
				var atta = new TzQueryAttachment("backup", pos, false, 0);
				atta.removable = !IsInternal;
				sendQuery.Attachments.Add(atta);
			} else {
				TzUtils.DeleteFile(pos);
			}

			return result;
		}

		internal TzCommandError bllDBRestore() {
			if (!IsSysLogin && !Access(TzAccessArea.Restore, TzAccessMethod.AccessAllData)) {
				return TzCommandError.TzLoginFaild_NoAccess;
			}
			var att = readQuery.Attachments["backup"];
			if (att == null) {
				return TzCommandError.InvalidSettingsTable;
			}
			bool withDOCs = false;
			bool compressed = false;
			string pos = att.filePath;
			string archivePos = null;
			string tempFolder = null;
			bool activeDB = false;
			var queryDB = new DradeRen();
			try {
				if (InstanceSettings.DBSettings.Databases.Count > 0) {
					queryDB.Import(InstanceSettings.DBSettings.Databases[0]);
				}
				if (ClientGUID != Guid.Empty) {
					var cRow = TzSQLHelper.clientCache[ClientGUID];
					if (cRow != null) {
						queryDB = DradeRen.FromID(cRow[TzClientFrnFilter.FrnDBID].StringTrimValue, false);
					}
				}
				DataTable settings = ds_in.Tables["Settings"];
				if (settings != null && settings.Rows.Count > 0) {
					var row = settings.Rows[0];
					if (settings.Columns.Contains("instance")) {
						queryDB.Instance = (string)row["instance"];
					}
					if (settings.Columns.Contains("database")) {
						queryDB.Database = (string)row["database"];
					}
					var curDB = InstanceSettings.DBSettings.GetDB(queryDB.ID);
					activeDB = curDB != null && TzServer.Instance.IsRunning;
					if (activeDB) {
						queryDB.Import(curDB);
					}
					if (settings.Columns.Contains("login")) {
						queryDB.Login = (string)row["login"];
					}
					if (settings.Columns.Contains("password")) {
						queryDB.Password = (string)row["password"];
					}
					if (settings.Columns.Contains("sspi")) {
						queryDB.SSPI = (bool)row["sspi"];
					}
					if (settings.Columns.Contains("withDocs")) {
						withDOCs = (bool)row["withDocs"];
					}
					if (settings.Columns.Contains("withCompression")) {
						compressed = (bool)row["withCompression"];
					}
				}
				// INFO: DB deaktivieren
				var result = TzCommandError.None;
				if (activeDB) {
					result = DeactivateDB(queryDB, true);
					if (result != TzCommandError.None) {
						return result;
					}
					AllowKick = false;
					this.QueueMethod((e, x) => { AllowKick = true; }, null);
				}
				if (compressed) {
					tempFolder = TzTypesSettings.GetTempDirectory(true, Guid.NewGuid().ToString());
					TzUtils.UnZipAll(pos, tempFolder);
					if (!IsInternal) {
						TzUtils.DeleteFile(pos);
					}
					pos = null;
					foreach (var file in Directory.GetFiles(tempFolder)) {
						if (Path.GetExtension(file) == ".backup") {
							pos = file;
						} else {
							archivePos = file;
						}
						if (!string.IsNullOrEmpty(pos) && !string.IsNullOrEmpty(archivePos)) {
							break;
						}
					}
				}
				string message;
				result = DBRestore(queryDB, pos, true, out message, false);
				if (result != TzCommandError.None && message != null) {
					AddErrorMessage(message, null, null);
					if (activeDB) {
						ActivateDB(queryDB, true, false, false, null, true);
					}
					return result;
				}
				if (activeDB) {
					result = ActivateDB(queryDB, true, false, false, null, true);
					return result;
				}
				return result;
			} finally {
				// INFO: Datei löschen ...
				if (compressed || !IsInternal) {
					TzUtils.DeleteFile(pos);
				}
				if (withDOCs && (err == TzCommandError.None || err == TzCommandError.RestoreDatabaseDocsFailed)) {
					if (archivePos != null) {
						OnTransactionFileManager.UnArchiveRootFolder(Server.Settings.Current.ArchivePath, archivePos);
					}
				}
				if (!string.IsNullOrEmpty(tempFolder)) {
					Directory.Delete(tempFolder, true);
				}
			}
		}
	}
}
