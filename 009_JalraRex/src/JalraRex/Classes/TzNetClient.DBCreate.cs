using System;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbank anlegen (DBCreate), aus Classes/TzNetClient.cs hierher verschoben: jene Datei braucht noch CheckDatabase,
	/// ReportSynchronization und Spalten eines anderen Schemas. Statt CheckDatabase (TRUNK/JALRAREX/Server/TzNetClient.cs, noch nicht
	/// im Build) prüft CheckDatabaseVersion die neue Datenbank so weit, wie es ohne UpdateDatabase/UpdateReports geht.
	/// </summary>
	public partial class TzNetClient {

		#region Database

		internal TzCommandError DBCreate(DradeRen db, out string msg, bool checkDB = true) {
			TzCommandError rslt = TzCommandError.ceNone;
			msg = null;
			using(TzSQLManager dbm = new TzSQLManager()) {
				msg = dbm.Connect(db.Instance, db.SSPI, db.Login, db.Password);
				if(msg != null) {
					rslt = TzCommandError.ceSQLError;
					return rslt;
				}
				if(db.WithData) {
					msg = dbm.CreateDradeRen(db.Database, db.IsDefaultPath, db.UseScript, db.DataPath, db.LogPath, true, db.IncludeTemplateClients);
					if(msg != null) {
						rslt = TzCommandError.ceSQLError;
						return rslt;
					}
				}
				else {
					msg = dbm.CreateDB(db.Database, db.IsDefaultPath, db.DataPath, db.LogPath);
					if(msg != null) {
						rslt = TzCommandError.ceSQLError;
						return rslt;
					}
				}
				dbm.Disconnect();
			}
			if (checkDB && db.WithData && sqlHelper != null) {
				// statt CheckDatabase(db, initSysClients: true): Verbindung, Versionen, Grösse (die Aktualisierung fehlt noch im Build)
				rslt = CheckDatabaseVersion(db, out msg);
			}
			return rslt;
		}

		/// <summary>
		/// Prüfung einer Datenbank ohne den Cache des Servers, der Teil von CheckDatabase (TRUNK/JALRAREX/Server/TzNetClient.cs), der
		/// ohne UpdateDatabase, UpdateReports und UpdateClients geht: Verbindung zur Datenbank, Versionen lesen, eine zu neue ablehnen,
		/// Grösse und Anzahl Mandanten/Benutzer. Eine ältere meldet isUpdateNeeded (ihre Aktualisierung ist noch nicht im Build). Mit
		/// einem internen Client des Systems wie beim Start des Servers (InitSQL weist eine noch ungeprüfte Datenbank der Instanz sonst ab).
		/// </summary>
		internal TzCommandError CheckDatabaseVersion(DradeRen db, out string message) {
			message = string.Empty;
			TzServer.LogMessage(null, string.Format("{0} DB: {1} - ...", IDString, db));
			TzCommandError err;
			using (var checkClient = new TzNetClient(TzServer, true)) {
				checkClient.LoginAsSystem();
				TzSQLHelper helper = checkClient.sqlHelper;
				db.dbVersion = new TzVersion();
				db.reportVersion = new TzVersion();
				db.isUpdateNeeded = null;
				err = helper.InitSQL(db, null, true, true, false, false, true, null, false);
				if (err != TzCommandError.ceNone) {
					message = TzLocalization.CreateText(260029, "Cannot create connection to DataBase '{0}'. {x}{1}", db.Database, helper.SqlMessage);
					db.Error = err;
					db.Message = message;
					return err;
				}
				try {
					err = checkClient.GetDBAndReportVersions(helper.DBM, out db.dbVersion, out db.reportVersion);
					if (err != TzCommandError.ceNone) {
						return err;
					}
					TzServer.LogMessage(null, string.Format("{0} DB: {1} - dbVersion={2}, reportVersion={3}", IDString, db, db.dbVersion, db.reportVersion));
					if (db.dbVersion.CompareTo(TzServer.DBVersion) > 0) {
						err = TzCommandError.DB_VERSION_TOO_NEW;
						return err;
					}
					db.isUpdateNeeded = TzServer.DBVersion.CompareTo(db.dbVersion) > 0;
					// Grösse, Mandanten und Benutzer (wie GetDBInfo in CheckDatabase)
					DradeRen infoDb = db;
					checkClient.GetDBInfo(ref infoDb, false, false, false);
				}
				finally {
					helper.DoneSQL(err);
				}
			}
			return err;
		}

		#endregion
	}
}
