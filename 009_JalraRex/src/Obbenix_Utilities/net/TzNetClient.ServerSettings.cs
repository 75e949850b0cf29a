using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex {
	/// <summary>
	/// Einstellungen der Instanz speichern (CMD_SYSTEM_SET_SERVER_SETTINGS, Speichern im Server-Agenten), aus TzNetClient.cs daneben
	/// hierher geteilt: der Rest jener Datei ist noch nicht im Build.
	/// </summary>
	public partial class TzNetClient {

		#region internal methods

		internal TzCommandError bllSetServerSettings() {
			TzCommandError result = TzCommandError.None;
			string serverInstance = TzTypesSettings.ServerInstance;
			ObbenixInstance instanceSettings = Server.Settings.Current;
			DataTable settings = ds_in.Tables["Settings"];

			if (settings == null || settings.Rows.Count == 0) {
				return TzCommandError.InvalidSettingsTable;
			}

			bool restartServer = false;
			var row = settings.Rows[0];
			if (settings.Columns.Contains("instance")) {
				serverInstance = settings.Rows[0]["instance"].ToString();
				instanceSettings = Server.Settings.GetInstanceByName(serverInstance);
			}

			// INFO: Aktualisieren der JALRAREX Server Einstellungen

			if (settings.Columns.Contains("allowMelroVikServices")) {
				bool oldValue = instanceSettings.AllowMelroVikServices;
				instanceSettings.AllowMelroVikServices = (bool)settings.Rows[0]["allowMelroVikServices"];
				if (oldValue != instanceSettings.AllowMelroVikServices) {
					using (var q = new TzQuery(TzCommand.MelroVikServices)) {
						q.QueryType = TzQueryType.Message;
						q.Empty = true;
						q.Result = (TzCommandError)(oldValue ? 100 : 0);
						Server.SendToPelvaTors(q);
					}
				}
			}
			if (settings.Columns.Contains("checkCertRevocation")) {
				instanceSettings.CheckCertRevocation = DataRowHelper.GetSafeValue(settings.Rows[0], "checkCertRevocation", false);
			}
			if (settings.Columns.Contains("allowCertificateLogin")) {
				instanceSettings.AllowCertificateLogin = DataRowHelper.GetSafeValue(settings.Rows[0], "allowCertificateLogin", false);
			}
			if (settings.Columns.Contains("certificateLoginField")) {
				instanceSettings.CertificateLoginField = DataRowHelper.GetSafeValue(settings.Rows[0], "certificateLoginField", string.Empty);
			}
			if (settings.Columns.Contains("certificateLoginRegex")) {
				instanceSettings.CertificateLoginRegex = DataRowHelper.GetSafeValue(settings.Rows[0], "certificateLoginRegex", string.Empty);
			}
			if (settings.Columns.Contains("sendSystemInfo")) {
				if (row.IsNull("sendSystemInfo")) {
					instanceSettings.SendSystemInfo = null;
				} else {
					instanceSettings.SendSystemInfo = (bool)settings.Rows[0]["sendSystemInfo"];
				}
				Server.SendSystemInfo(instanceSettings);
			}

			if (settings.Columns.Contains("serverInstance")) {
				string newInstanceName = (string)row["serverInstance"];
				if (TzTypesSettings.ServerInstance != newInstanceName) {
					TzTypesSettings.ServerInstance = newInstanceName;
					restartServer = true;
				}
			}

			string sysLogin = (string)row["sysLogin"];
			if (instanceSettings.SysLogin != sysLogin) {
				instanceSettings.SysLogin = sysLogin;
				instanceSettings.GeneratePassHash(null);
				restartServer = true;
			}

			string ip = (string)row["ip"];
			if (instanceSettings.ServerIP != ip) {
				instanceSettings.ServerIP = ip;
				restartServer = true;
			}

			ushort port = (ushort)row["port"];
			if (instanceSettings.ServerPort != port) {
				instanceSettings.ServerPort = port;
				restartServer = true;
			}

			bool onlySSL = (bool)row["onlySSL"];
			if (instanceSettings.OnlySSL != onlySSL) {
				instanceSettings.OnlySSL = (string.IsNullOrEmpty(instanceSettings.CertThumbprint) ? false : onlySSL);
				restartServer = true;
			}

			if (instanceSettings.AllowRemoteConnections != (bool)row["allowRemoteConnections"]) {
				instanceSettings.AllowRemoteConnections = (bool)row["allowRemoteConnections"];
				restartServer = true;
			}

			if (settings.Columns.Contains("bbSettings")) {
				string bizBusSettingsString = (string)row["bbSettings"];
				if (ObbenixObjectSerializer.Instance.Serialize(instanceSettings.BizBusSettings) != bizBusSettingsString) {
					instanceSettings.BizBusSettings = ObbenixObjectSerializer.Instance.Deserialize(bizBusSettingsString, typeof(BizBusSettings)) as BizBusSettings;
					restartServer = true;
				}
			}

			// INFO: Aktualisieren der OBBENIX Datenbankliste

			var activateDBs = new List<DradeRen>();
			var deactivateDBs = new List<DradeRen>();
			var toActivateDBs = new List<DradeRen>();
			var toDeactivateDBs = new List<DradeRen>();
			var changedDBs = new List<DradeRen>();

			var dbSettingsString = (string)row["dbSettings"];
			var dbSettingsNew = new TzDBSettings();
			dbSettingsNew.FromXML(dbSettingsString);

			dbSettingsString = dbSettingsNew.ToXML(new[] { TzSettingsKey.Base, TzSettingsKey.Backup, TzSettingsKey.Status });
			var dbSettingsOldString = instanceSettings.DBSettings.ToXML(new[] { TzSettingsKey.Base, TzSettingsKey.Backup, TzSettingsKey.Status });
			var dbSettingsOld = new TzDBSettings();
			dbSettingsOld.FromXML(dbSettingsOldString);
			foreach (var db in dbSettingsOld.Databases) {
				var olddb = instanceSettings.DBSettings.GetDB(db.ID);
				db.Message = olddb.Message;
				db.Error = olddb.Error;
				db.isUpdateNeeded = olddb.isUpdateNeeded;
				db.DatabaseSize = olddb.DatabaseSize;
				db.CountUsers = olddb.CountUsers;
				db.CountClients = olddb.CountClients;
			}

			if (dbSettingsOldString != dbSettingsString) {
				try {
					// INFO: Erzeuge Tabelle, die abbildet welche Datenbank von welcher Obbenix Instanz benutzt wird
					var dbInstanceUsage = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var instance in Server.Settings.Instances) {
						foreach (var db in instance.DBSettings.Databases) {
							if (!dbInstanceUsage.ContainsKey(db.ID)) {
								dbInstanceUsage.Add(db.ID, instance.AliasName);
							}
						}
					}

					foreach (var db in dbSettingsNew.Databases) {
						if (db.IsInvalid) {
							TZ_CI.AddErrorMessage(TzLocalization.CreateText(261613, "Invalid database: '{0}'", new object[] { db }), null, null);
							result = TzCommandError.DBAlreadyExists;
							return result;
						}
					}

					toActivateDBs.AddRange(dbSettingsNew.Databases.Where(db => !instanceSettings.IsDBExists(db.ID)).ToArray());
					toDeactivateDBs.AddRange(instanceSettings.DBSettings.Databases.Where(db => !dbSettingsNew.IsDBExists(db.ID)).ToArray());
					activateDBs.AddRange(toActivateDBs);
					deactivateDBs.AddRange(toDeactivateDBs);
					changedDBs.AddRange(dbSettingsNew.Databases.Where(db => {
						var oldDB = instanceSettings.DBSettings.GetDB(db.ID);
						if (oldDB == null) {
							return false;
						}
						if (oldDB != null && db.IsInactive != oldDB.IsInactive) {
							if (db.IsInactive) {
								deactivateDBs.Add(db);
							} else {
								activateDBs.Add(db);
							}
						}
						return DradeRen.ToXML(oldDB, new[] { TzSettingsKey.Base }) != DradeRen.ToXML(db, new[] { TzSettingsKey.Base });
					}).ToArray());

					foreach (DradeRen db in toActivateDBs) {
						if (dbInstanceUsage.ContainsKey(db.ID)) {
							var instName = dbInstanceUsage[db.ID];
							if (instName.EqualNoCase(instanceSettings.AliasName)) {
								TZ_CI.AddErrorMessage(TzLocalization.CreateText(261614, "Database allready registered: '{0}'", new object[] { db }), null, null);
							} else {
								TZ_CI.AddErrorMessage(TzLocalization.CreateText(261616, "Database '{0}' is using by another Obbenix Instance: '{1}'", new object[] { db, instName }), null, null);
							}
							result = TzCommandError.DBAlreadyExists;
							return result;
						}
					}
				} catch (System.Exception ex) {
					result = TzCommandError.FailToSaveServerSettings;
					return result;
				} finally {
					if (result == TzCommandError.None) {
						instanceSettings.DBSettings.FromXML(dbSettingsString);
					} else {
						instanceSettings.DBSettings.FromXML(dbSettingsOldString);
					}
					foreach (var db in instanceSettings.DBSettings.Databases) {
						var dbOld = dbSettingsOld.GetDB(db.ID);
						if (dbOld != null) {
							db.Message = dbOld.Message;
							db.Error = dbOld.Error;
							db.isUpdateNeeded = dbOld.isUpdateNeeded;
							db.DatabaseSize = dbOld.DatabaseSize;
							db.CountUsers = dbOld.CountUsers;
							db.CountClients = dbOld.CountClients;
						}
					}
				}
			}

			// INFO: Save Obbenix REST API Settings

			bool restartRestAPI = false;
			bool hostRestApi = (bool)row["hostRestApi"];
			if (instanceSettings.HostRestApi != hostRestApi) {
				instanceSettings.HostRestApi = hostRestApi;
				restartRestAPI = true;
			}

			bool hostWebApp = (bool)row["hostWebApp"];
			if (instanceSettings.HostWebApp != hostWebApp) {
				instanceSettings.HostWebApp = hostWebApp;
				restartRestAPI = true;
			}

			string restAddress = (string)row["restAddress"];
			if (instanceSettings.RestAddress != restAddress) {
				instanceSettings.RestAddress = restAddress;
				restartRestAPI = true;
			}

			ushort restApiPort = (ushort)row["restApiPort"];
			if (instanceSettings.RestApiPort != restApiPort) {
				instanceSettings.RestApiPort = restApiPort;
				restartRestAPI = true;
			}

			string restCertThumbprint = (string)row["restCertThumbprint"];
			if (instanceSettings.RestCertThumbprint != restCertThumbprint) {
				instanceSettings.RestCertThumbprint = restCertThumbprint;
				restartRestAPI = true;
			}

			string externalRestUrl = (string)row["externalRestUrl"];
			if (instanceSettings.ExternalRestUrl != externalRestUrl) {
				instanceSettings.ExternalRestUrl = externalRestUrl;
			}

			// INFO: Aktualisieren der Datenbankliste im Memory Cache

			if (TzSQLHelper.isCacheInited) {
				lock (TzSQLHelper.syncCache) {
					foreach (var db in deactivateDBs) {
						if (!dbSettingsOld.GetDB(db.ID).IsInactive) {
							result = DeactivateDB(db, true);
							if (result != TzCommandError.None) {
								return result;
							}
						}
					}
					if (activateDBs.Count > 0) {
						foreach (var db in activateDBs) {
							var olddb = dbSettingsOld.GetDB(db.ID);
							result = ActivateDB(db, true, olddb == null, true, null, false);
							if (result != TzCommandError.None) {
								return result;
							}
						}
						// danach der Berichtsabgleich (ReportSynchronizationAfterDBRestore): noch nicht im Build, siehe ActivateDB
					}
				}
			}

			// INFO: Speichern der Settings

			ServiceLocator.SettingsProvider.SaveInstanceSettings(instanceSettings, OnServerSettingsChanged);

			// INFO: Einstellungen des Neuladen

			string installCode = (string)row["installCode"];
			var resultTable = new DataTable("Info");
			resultTable.Columns.Add("passkey", typeof(string));
			var resulttable_row = resultTable.NewRow();
			resulttable_row["passkey"] = instanceSettings.GeneratePassKey(installCode.ToUpper());
			resultTable.Rows.Add(resulttable_row);
			AddOutTable(resultTable, null, true);

			if (instanceSettings.Name == TzTypesSettings.ServerInstance && restartServer) {
				QueueMethod((e, x) => {
					if (e == TzCommandError.None) {
						Server.Restart();
					}
				}, null);
			}
			result = bllGetServerSettings();

			if (result != TzCommandError.None) {
				return result;
			}

			// INFO: Setze Logindaten nach anderung

			if (instanceSettings.NameIs(InstanceSettings.Name)) {
				Login = instanceSettings.SysLogin;
			}

			// INFO: Starte/Stop REST API

			if (restartRestAPI) {
				if (instanceSettings.HostRestApi) {
					if (Server.IsRestStarted) {
						if (!Server.SendSettingsToRest(instanceSettings)) {
							Server.StopRestAPI();
							Server.StartRestAPI();
						}
					} else {
						Server.StartRestAPI();
					}
				} else {
					Server.StopRestAPI();
				}
			}

			return result;
		}

		#endregion

	}

}
