using System;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbankinfo und Änderung der Servereinstellungen, aus Classes/TzNetClient.cs hierher geteilt: der Kern
	/// und die Benutzer-Handler rufen sie auf; der Rest jener Datei ist noch nicht im Build.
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
