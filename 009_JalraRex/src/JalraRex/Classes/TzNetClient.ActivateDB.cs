using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbanken der Instanz ein- und ausschalten (ActivateDB/DeactivateDB), aus Classes/TzNetClient.cs hierher geteilt: jene Datei
	/// braucht noch ReportSynchronization und Spalten eines anderen Schemas. Das Einschalten prüft die Datenbank mit CheckDatabase
	/// (TRUNK/JALRAREX/Server/TzNetClient.cs) wie der Start des Servers: Version (eine ältere wird gesichert und aktualisiert),
	/// Berichte, Mandanten, Geschäftsjahre und MWST-Perioden in den Cache, Gruppen und Benutzer in die Stammdatenbank.
	/// </summary>
	public partial class TzNetClient {

		#region Database

		internal TzCommandError ActivateDB(DradeRen db, bool inform = true, bool assignUsers = false, bool allowErrors = false, DataSet ds = null, bool withReportSynchronization = true) {
			var sysdb = InstanceSettings.DBSettings.GetDB(db.ID);
			if (sysdb != null) {
				sysdb.IsInactive = false;
			}
			var rslt = TzCommandError.ceNone;
			try {
				rslt = CheckDatabaseInternal(db, null, out _, initCache: true, inform: inform, assignUsers: assignUsers, ds_in: ds);
				if (rslt != TzCommandError.ceNone) {
					if (allowErrors) {
						rslt = TzCommandError.ceNone;
					}
					return rslt;
				}
				// Berichtsabgleich nach dem Einschalten (ReportSynchronizationAfterDBRestore): ReportSynchronization (TZ_SLIB/TzNetClient.cs)
				// ist nicht im Build (Spalten eines anderen Schemas)
				return rslt;
			}
			finally {
				if (rslt != TzCommandError.ceNone && sysdb != null) {
					sysdb.IsInactive = true;
				}
			}
		}

		/// <summary>
		/// CheckDatabase mit einem internen Client des Systems: InitSQL weist einem angemeldeten Client eine noch ungeprüfte Datenbank
		/// der Instanz ab (IsCheckNeeded); so prüfen die Befehle des Agenten (CMD_SYSTEM_CHECK_DB, das Einschalten mit
		/// CMD_SYSTEM_SET_SERVER_SETTINGS, CMD_SYSTEM_DB_CREATE) und der Start des Servers.
		/// </summary>
		internal TzCommandError CheckDatabaseInternal(DradeRen db, DataSet ds_out, out string message, bool initCache = false, bool inform = false, bool assignUsers = false, bool checkSqlInstance = false, DataSet ds_in = null, bool checkConnections = true) {
			using (var checkClient = new TzNetClient(TzServer, true)) {
				checkClient.LoginAsSystem();
				return checkClient.CheckDatabase(db, ds_out, out message, initCache, inform, assignUsers, checkSqlInstance, ds_in, checkConnections);
			}
		}

		internal TzCommandError DeactivateDB(DradeRen db, bool inform = true) {
			TzCommandError rslt = TzCommandError.ceNone;
			if (!TzSQLHelper.isCacheInited || sqlHelper == null) {
				return TzCommandError.ceNone;
			}
			string dbId = db.ID;

			if (sqlHelper.InitSQL(db, null, true, null, false, false, true, null, true) == 0) {
				sqlHelper.DBM.dbTest();
				sqlHelper.DoneSQL(TzCommandError.ceNone, true);
			}
			DradeRen cacheDb = InstanceSettings.DBSettings.GetDB(dbId);
			if (cacheDb != null) {
				cacheDb.IsInactive = true;
				cacheDb.Error = TzCommandError.ceDBIsInactive;
				cacheDb.Message = TzLocalization.GetEnumText(cacheDb.Error);
			}

			sqlHelper.CleanCache(dbId, out List<string> logins);
			if (inform) {
				// eine ausgeschaltete Datenbank bleibt in der Liste: ihr Zustand an die Systemclients (eine entfernte fehlt dem Agenten danach ohnehin)
				if (cacheDb != null) {
					InformDBInfo(cacheDb);
				}
				foreach (string login in logins) {
					// alle Benutzer der Datenbank (keine Systemclients) benachrichtigen
					foreach (INetClient client in Server.FindClientsByUserID(login)) {
						client.SendGlobalClients(this);
					}
				}
			}
			return rslt;
		}

		#endregion
	}
}
