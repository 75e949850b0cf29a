using System;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbankinfo und Änderung der Servereinstellungen, aus Classes/TzNetClient.cs hierher geteilt: der Kern
	/// und die Benutzer-Handler rufen sie auf; der Rest jener Datei ist noch nicht im Build. Dazu die Meldung des Zustands
	/// einer Datenbank an die Systemclients (InformDBInfo).
	/// </summary>
	public partial class TzNetClient {

		internal void GetDBInfo(ref DradeRen db, bool initDB = true, bool doneDB = false, bool withResults = true) {
			if (db == null) {
				db = sqlHelper.DB;
			}
			if(InstanceSettings.DBSettings.IsDBExists(db.ID)) {
				db = InstanceSettings.DBSettings.GetDB(db.ID);
			}
			TzCommandError rslt = TzCommandError.ceNone;
			try {
				if (initDB) {
					rslt = sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true);
					if (rslt != TzCommandError.ceNone) {
						return;
					}
				}
				var dbm = sqlHelper.DBM;
				string sql = "EXEC sp_spaceused";
				DataTable table;
				rslt = dbm.dbExecToDataTable(sql, out table);
				if (rslt != TzCommandError.ceNone) {
					return;
				}

				db.DatabaseSize = (string)table.Rows[0]["database_size"];

				dbm.Table = TzTable.ztUserAccount;
				rslt = dbm.dbCount(out db.CountUsers);
				if (rslt != TzCommandError.ceNone) {
					return;
				}

				dbm.Table = TzTable.ztClient;
				rslt = dbm.dbCount(out db.CountClients);

			}
			finally {
				if (doneDB) {
					sqlHelper.DoneSQL(rslt);
				}

				if (withResults) {
					if (rslt == TzCommandError.ceNone) {
						if (initDB) {
							db.Error = rslt;
							db.Message = null;
						}
					}
					else {
						db.Error = rslt;
						if (string.IsNullOrEmpty(db.Message)) {
							db.Message = TzErrorProvider.ErrorMessage(db.Error);
						}
					}
				}
			}
		}

		/// <summary>
		/// Meldet den Systemclients (Server-Agent: Seite der Datenbanken) den Zustand einer Datenbank nach ihrer Prüfung
		/// (CMD_SYSTEM_DB_INFO: Fehler und Meldung, Grösse, Anzahl Mandanten und Benutzer, ausgeschaltet); aus CheckDatabase
		/// (TRUNK/JALRAREX/Server/TzNetClient.cs, noch nicht im Build) hierher verschoben, das es am Ende der Prüfung ruft.
		/// </summary>
		internal void InformDBInfo(DradeRen db) {
			SystemDBInfoQueryData qi = new SystemDBInfoQueryData();
			using (TzQuery localQ = qi.CreateQuery()) {
				qi.dbID = db.ID;
				qi.err = db.Error;
				qi.dbSize = db.DatabaseSize;
				qi.errMessage = db.Message;
				qi.countClients = db.CountClients;
				qi.countUsers = db.CountUsers;
				qi.isInactive = db.IsInactive;

				qi.ServerSend(localQ);
				// ohne Anfrage des Clients: als Systemabfrage (der Agent liest sie in OnSystemQuery)
				localQ.QueryType = TzQueryType.System;

				Server.SendToSysClients(localQ);
			}
		}

		void OnServerSettingsChanged(ObbenixInstance instance) {
			if (!instance.NameIs(InstanceSettings.Name)) {
				return;
			}

			using (TzQuery query = new TzQuery(TzCommand.Reload)) {
				query.QueryType = TzQueryType.ExecuteNonQuery;
				query.Empty = true;
				query.Result = TzCommandError.ceBroadcastCleanMarkerPath;
				//Перегружаем на сервере настройки всех базданых
				Server.SendToSysClients(query);
			}
		}
	}
}
