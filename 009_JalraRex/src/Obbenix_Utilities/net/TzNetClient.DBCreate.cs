using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbank anlegen für den Server-Agenten (CMD_SYSTEM_DB_CREATE, 013 TzServerAgent.CreateDB, 026 DBManagementControl), aus
	/// TzNetClient.cs daneben hierher verschoben: der Rest jener Datei ist noch nicht im Build. Die Arbeit macht DBCreate
	/// (JalraRex/Classes/TzNetClient.DBCreate.cs).
	/// </summary>
	public partial class TzNetClient {

		#region internal methods

		internal TzCommandError bllDBCreate() {
			var row = ds_in.Tables["Settings"].Rows[0];
			string instance = (string)row["instance"];
			string login = (string)row["login"];
			string password = (string)row["password"];
			string database = (string)row["database"];
			bool sspi = (bool)row["sspi"];
			bool withData = (bool)row["withData"];
			bool useScript = (bool)row["useScript"];
			bool isDefaultPath = (bool)row["isDefaultPath"];
			string dataPath = (string)row["dbDataPath"];
			string logPath = (string)row["dbLogPath"];
			bool includeTemplateClients = (bool)row["includeTemplateClients"];

			var newDB = new DradeRen();
			newDB.Instance = instance;
			newDB.Login = login;
			newDB.Password = password;
			newDB.Database = database;
			newDB.SSPI = sspi;
			newDB.WithData = withData;
			newDB.IsDefaultPath = isDefaultPath;
			newDB.UseScript = useScript;
			newDB.DataPath = dataPath;
			newDB.LogPath = logPath;
			newDB.IncludeTemplateClients = includeTemplateClients;

			string message;
			var result = DBCreate(newDB, out message, true);
			if (result != TzCommandError.None && message != null) {
				AddErrorMessage(message, null, null);
			}
			return result;
		}

		#endregion
	}
}
