using System.Data;

using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Passwort des Systemlogins ändern (UpdateSysPassword = CMD_SYSTEM_SET_PASSWORD, Seite "System User" des Server-Agenten), aus
	/// TzNetClient.cs daneben hierher geteilt: der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	public partial class TzNetClient {

		#region internal methods

		internal TzCommandError bllSetPassword() {
			TzCommandError result = TzCommandError.None;

			// INFO: check current password
			var loginRow = ds_in.Tables["SystemLogin"].Rows[0];
			string curPassword = (string)loginRow["password"];
			string newPassword = (string)loginRow["newPassword"];
			string verifyPassword = (string)loginRow["verifyPassword"];
			string installCode = (string)loginRow["installCode"];
			if (curPassword != Server.Settings.Current.SysPassword) {
				return TzCommandError.InvalidPassword;
			}
			// INFO: Check verify
			if (newPassword != verifyPassword) {
				return TzCommandError.PasswordVerifyMismatch;
			}
			// INFO: Save new password
			var currentInstance = Server.Settings.Current;
			currentInstance.SysPassword = newPassword;
			// gespeichert wird nur der Hash (SysPassword ist nicht in den Einstellungen): neuer Hash aus dem neuen Passwort, der Passkey
			// unten gilt für ihn, ein vorher ausgegebener nicht mehr
			currentInstance.GeneratePassHash(null);
			ServiceLocator.SettingsProvider.SaveInstanceSettings(currentInstance, OnServerSettingsChanged);
			var resultTable = new DataTable("Info");
			resultTable.Columns.Add("passkey", typeof(string));
			var resulttable_row = resultTable.NewRow();
			resulttable_row["passkey"] = currentInstance.GeneratePassKey(installCode.ToUpper());
			resultTable.Rows.Add(resulttable_row);
			AddOutTable(resultTable, null, true);
			return result;
		}

		#endregion
	}
}
