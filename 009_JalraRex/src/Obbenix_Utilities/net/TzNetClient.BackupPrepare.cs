using System.Data;

using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Vorbereitung der Datensicherung (GetDBInformation = CMD_SYSTEM_DB_BACKUP_PREPARE, 026 TzFormDBBackup beim Öffnen: ob die
	/// Dokumente mitgesichert werden können), aus TzNetClient.cs daneben hierher geteilt: der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	public partial class TzNetClient {

		#region internal methods

		internal TzCommandError bllDBBackupPrepare() {
			bool sameDB = true;
			var settingsTable = ds_in.Tables["Settings"];
			if (settingsTable != null && settingsTable.Rows.Count > 0) {
				var queryDb = (InstanceSettings.DBSettings.Databases.Count > 0 ? InstanceSettings.DBSettings.Databases[0] : new DradeRen());
				var row = settingsTable.Rows[0];
				string instance = queryDb.Instance;
				string database = queryDb.Database;
				if (settingsTable.Columns.Contains("instance")) {
					instance = (string)row["instance"];
				}
				if (settingsTable.Columns.Contains("database")) {
					database = (string)row["database"];
				}
				sameDB = queryDb.Instance == instance && queryDb.Database == database;
			}

			DataTable resultsTable = ds_out.Tables.Add("Settings");
			resultsTable.Columns.Add("withDocs", typeof(bool));
			var resultsRow = resultsTable.NewRow();
			resultsRow["withDocs"] = (sameDB && !OnTransactionFileManager.IsArchiveEmpty(Server.Settings.Current.ArchivePath));
			resultsTable.Rows.Add(resultsRow);

			return TzCommandError.None;
		}

		#endregion
	}
}
