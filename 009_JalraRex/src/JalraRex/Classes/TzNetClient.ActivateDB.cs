using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbanken der Instanz ein- und ausschalten (ActivateDB/DeactivateDB), aus Classes/TzNetClient.cs hierher geteilt: jene Datei
	/// braucht noch CheckDatabase, ReportSynchronization und Spalten eines anderen Schemas. Die Prüfung beim Einschalten ist die,
	/// die der Server beim Start mit jeder Datenbank macht (TzServer.InitServerData: Version, Mandanten, Geschäftsjahre und
	/// MWST-Perioden in den Cache, Gruppen und Benutzer in die Stammdatenbank).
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
				// statt CheckDatabase: die Prüfung beim Start des Servers
				rslt = CheckDatabaseAsAtStart(db, inform ? (sysdb ?? db) : null);
				if (sysdb != null) {
					sysdb.Error = rslt;
					sysdb.Message = rslt == TzCommandError.ceNone ? string.Empty : TzErrorProvider.ErrorMessage(rslt);
				}
				if (rslt != TzCommandError.ceNone) {
					TzServer.LogMessage(null, string.Format("{0} DB: {1} - activate failed: {2}", IDString, db, rslt));
					if (allowErrors) {
						rslt = TzCommandError.ceNone;
					}
					return rslt;
				}
				if (inform) {
					// Benutzer der Datenbank bekommen die neue Mandantenliste (wie DeactivateDB)
					foreach (INetClient client in Server.GetLoginedClients(x => !x.IsSysLogin && !x.IsChild)) {
						client.SendGlobalClients(this);
					}
				}
				// Berichtsabgleich nach dem Einschalten (ReportSynchronizationAfterDBRestore): ReportSynchronization (TZ_SLIB/TzNetClient.cs)
				// ist noch nicht im Build
				return rslt;
			}
			finally {
				if (rslt != TzCommandError.ceNone && sysdb != null) {
					sysdb.IsInactive = true;
				}
				if (inform) {
					// der Zustand nach der Prüfung an die Systemclients (Server-Agent), wie CheckDatabase mit inform
					InformDBInfo(sysdb ?? db);
				}
			}
		}

		/// <summary>
		/// Die Prüfung, die der Server beim Start mit jeder Datenbank der Instanz macht, mit einem internen Client des Systems (eine noch
		/// ungeprüfte Datenbank weist InitSQL sonst ab): Version, Mandanten, Geschäftsjahre und MWST-Perioden in den Cache, Gruppen und
		/// Benutzer in die Stammdatenbank; mit infoDb dazu Grösse, Mandanten und Benutzer für die Meldung an die Systemclients.
		/// </summary>
		internal TzCommandError CheckDatabaseAsAtStart(DradeRen db, DradeRen infoDb) {
			TzCommandError rslt;
			using (var checkClient = new TzNetClient(TzServer, true)) {
				checkClient.LoginAsSystem();
				rslt = checkClient.InitClientCache(db);
				if (rslt == TzCommandError.ceNone) {
					try {
						rslt = TzServer.RefreshUsersFromDatabase(checkClient.sqlHelper, db);
					}
					finally {
						checkClient.sqlHelper.DoneSQL(rslt);
					}
				}
				if (rslt == TzCommandError.ceNone && infoDb != null) {
					checkClient.GetDBInfo(ref infoDb, true, true, false);
				}
			}
			return rslt;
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
