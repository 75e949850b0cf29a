using System;
using System.Data;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbank anlegen (DBCreate) und ihre Vorlage-Mandanten (DBIncludeTemplateClients, nach dem Anlegen durch CheckDatabase), aus
	/// Classes/TzNetClient.cs hierher verschoben: jene Datei braucht noch ReportSynchronization und Spalten eines anderen Schemas.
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
				rslt = CheckDatabaseInternal(db, null, out _);
			}
			return rslt;
		}

		internal TzCommandError DBIncludeTemplateClients(DradeRen db, out string msg) {
			TzCommandError rslt = TzCommandError.ceNone;
			msg = null;
			using (TzSQLManager dbm = new TzSQLManager()) {
				msg = dbm.Connect(db.Instance, db.SSPI, db.Login, db.Password);
				if (msg != null) {
					rslt = TzCommandError.ceSQLError;
					return rslt;
				}
				msg = dbm.IncludeTemplateClients(db.Database);
				if (msg != null) {
					rslt = TzCommandError.ceSQLError;
					return rslt;
				}
				dbm.Disconnect();
			}
			return rslt;
		}
		
		#endregion
	}
}
