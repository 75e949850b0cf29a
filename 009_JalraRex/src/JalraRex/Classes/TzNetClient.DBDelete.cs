using System;
using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Datenbank löschen (DBDelete) und eine Datenbank ohne Mandanten entfernen (RemoveDBIfNoClients, nach der
	/// Mandantenmigration), aus TzNetClient.cs daneben hierher verschoben (der Rest jener Datei ist noch nicht im Build).
	/// </summary>
	public partial class TzNetClient {
		internal TzCommandError DBDelete(DradeRen db, bool unregisterDB, out string msg) {
			TzCommandError rslt = TzCommandError.ceNone;
			msg = null;
			if(InstanceSettings.DBSettings.IsDBExists(db.ID)) {
				db = InstanceSettings.DBSettings.GetDB(db.ID);
			}
			if (sqlHelper != null && db != null && !db.IsInactive) {
				rslt = DeactivateDB(db);
				if(rslt != TzCommandError.ceNone) {
					return rslt;
				}
			}
			using(TzSQLManager dbm = new TzSQLManager()) {
				msg = dbm.Connect(db.Instance, db.SSPI, db.Login, db.Password);
				if(msg != null) {
					rslt = TzCommandError.ceSQLError;
					return rslt;
				}
				msg = dbm.DeleteDB(db.Database);
				if(msg != null) {
					rslt = TzCommandError.ceSQLError;
					return rslt;
				}
				dbm.Disconnect();
			}
			if(rslt == TzCommandError.ceNone && sqlHelper != null) {
				sqlHelper.dbCache.Remove(db.ID);
				if(unregisterDB) {
					InstanceSettings.DBSettings.RemoveDB(db);
				}
				ServiceLocator.SettingsProvider.SaveInstanceSettings(InstanceSettings, OnServerSettingsChanged);
			}
			return rslt;
		}

		internal void RemoveDBIfNoClients(DradeRen db) {
			db = InstanceSettings.DBSettings.GetDB(db.ID);
			if(db.CountClients == 0 && db.Error == TzCommandError.ceNone) {
				string msg;
				var rslt = DBDelete(db, true, out msg);
				if(rslt != TzCommandError.ceNone) {
					msg = $"Delete db '{db}' failed. Message: {msg}";
					TzServer.LogMessage(nameof(TzNetClient) + ".RemoveDBIfNoClients", msg, TzLogicalErrors.Error); // TzTraceFilterEnum.tlErrors gibt es nirgends
				}
			}
		}
	}
}
