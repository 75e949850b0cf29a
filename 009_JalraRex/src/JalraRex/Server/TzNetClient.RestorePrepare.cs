using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Erster Schritt der Wiederherstellung (Agent: TzRestoreDBControl.GetData, CMD_SYSTEM_DB_RESTORE_BATCH_PREPARE):
	/// die Sicherungen je Datenbank im Sicherungsordner des SQL-Servers.
	/// Zuordnung wie die Sicherung sie anlegt (TzDBSettings.GetBackupPath, ObbenixSQLServer.GetAutoBackupPath):
	/// Datei "PathID.backup" (mit UseZip ".zip", TzSQLManager.BackupDB) im Ordner BackupPath (leer: BackupDirectory)
	/// oder in einem seiner Unterordner (Datumsordner SubDir); DradeRen.Backups hält sie relativ zu BackupPath,
	/// wie bllDBBackupBatch sie einträgt und ObbenixSQLServer.GetSubFolders sie liest.
	/// </summary>
	public partial class TzNetClient
	{
		static readonly string[] backupExtensions = { ".backup", ".zip" };

		internal TzCommandError bllDBRestorePrepare() {
			if (!IsSysLogin && !Access(TzAccessArea.Restore, TzAccessMethod.AccessAllData)) {
				return TzCommandError.TzLoginFaild_NoAccess;
			}
			TzDBSettings settings = null;
			var settingsTable = ds_in.Tables["Settings"];
			if (settingsTable == null || settingsTable.Rows.Count != 1 || !settingsTable.Columns.Contains("dbSettings") || settingsTable.Rows[0].IsNull("dbSettings")) {
				return TzCommandError.InvalidBackupParameter;
			}
			settings = TzDBSettings.SettingsFromXML(settingsTable.Rows[0]["dbSettings"].ToString());

			foreach (var server in settings.Servers) {
				server.Message = string.Empty;
				if (string.IsNullOrEmpty(server.BackupPath)) {
					server.BackupPath = server.BackupDirectory;
				}
				foreach (var db in server.Databases) {
					db.Backups.Clear();
				}
				if (string.IsNullOrEmpty(server.BackupPath) || !Directory.Exists(server.BackupPath)) {
					// kein Sicherungsordner: der Agent zeigt die Meldung in der Zeile des Servers
					server.Message = TzLocalization.GetEnumText(TzCommandError.UPDATE_MANAGER_DIR_NOT_FOUND) + ": " + server.BackupPath;
					continue;
				}

				// Sicherungsdateien im Ordner und in seinen Unterordnern, nach Namen (PathID) gruppiert
				var files = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
				var root = server.BackupPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				foreach (var file in Directory.GetFiles(root, "*", SearchOption.AllDirectories)) {
					if (!backupExtensions.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase)) {
						continue;
					}
					var name = Path.GetFileNameWithoutExtension(file);
					List<string> list;
					if (!files.TryGetValue(name, out list)) {
						files.Add(name, list = new List<string>());
					}
					list.Add(file.Substring(root.Length + 1));
				}

				foreach (var db in server.Databases) {
					List<string> list;
					if (files.TryGetValue(db.PathID, out list)) {
						db.Backups.AddRange(list.OrderBy(b => b, StringComparer.OrdinalIgnoreCase));
					}
				}
			}

			var resTable = ds_out.Tables.Add("DB");
			resTable.Columns.Add("dbSettings", typeof(string));
			resTable.Rows.Add(settings.ToXML(new[] { TzSettingsKey.withBackupPath, TzSettingsKey.withBackups, TzSettingsKey.withBackupInfo }));
			return TzCommandError.None;
		}
	}
}
