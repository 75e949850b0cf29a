/*
 * Partial of the network client that answers admin requests by filling output tables through
 * AddOutTable and returning a TzCommandError code, where ceNone means success. The user-list
 * request bundles several tables into one reply: users, user groups, languages and clients,
 * followed by license data. Request input comes from ds_in (or TZ_CI.ds_in) and data is read from
 * the sqlHelper caches. Other helpers here query the SQL Server version, check a database
 * connection, pause the calling thread, or run report synchronization after a restore, depending
 * on an instance setting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using JalraRex.Definitions;
using JalraRex.Entities;
using JalraRex.Helpers;
using JalraRex.InfoService;
using JalraRex.Interfaces;
using JalraRex.MappingApp.Helpers;
using JalraRex.MasterDB;
using JalraRex.Messaging;
using JalraRex.PDFA.Cross;
using JalraRex.Queries;
using JalraRex.ReportHelpersGlobal;
using JalraRex.SqlQueries;
using JalraRex.TZBPVariables;
using JalraRex.ZUGFeRD;
using JalraRex.ZUGFeRD.dotnet;
using JalraRex.ZUGFeRD.Profile;
using IxtaVik;
using IxtaVik.Definitions;
using IxtaVik.Helpers;
#pragma warning disable IDE0060 // Unused parameters
namespace JalraRex {
	public partial class TzNetClient : INetClient, IDisposable {



		#region Database

		// DBCreate: nach TzNetClient.DBCreate.cs verschoben (im Build)

		// DBIncludeTemplateClients: nach TzNetClient.DBCreate.cs verschoben (im Build)

		// DBRestore steht in Server/TzNetClient.Restore.cs (im Build)

		// DBDelete: nach TzNetClient.DBDelete.cs verschoben (im Build)

		internal void ReportSynchronizationAfterDBRestore(DradeRen[] databases) {
			// Calls ReportSynchronization with null for both copy options; when the setting is
			// off, the skip is only logged.
			if (InstanceSettings.UseReportSynchronizationAfterDBRestore) {
				ReportSynchronization(databases: databases, copyImmediately: null, copyToRecoveryNow: null);
			}
			else {
				TzServer.LogMessage(message: "Report synchronization skipped because Instance.UseReportSynchronizationAfterDBRestore is disabled");
			}
		}

		// ActivateDB: nach TzNetClient.ActivateDB.cs verschoben (im Build; statt CheckDatabase die Prüfung beim Serverstart)

		// DeactivateDB: nach TzNetClient.ActivateDB.cs verschoben (im Build)

		internal TzCommandError GetSQLServerVersion(out string sqlServerVersion) {
			var rslt = TzCommandError.ceNone;
			// If the query fails, the caller keeps this placeholder and gets the error code back.
			sqlServerVersion = "...";
			var dbm = new TzDBManager(this, false);
			DataTable table = null;
			string sql = "SELECT @@version as sqlVersion";

			rslt = dbm.dbExecToDataTable(sql, out table);
			if (rslt != TzCommandError.ceNone) {
				return rslt;
			}

			sqlServerVersion = table.Rows[0]["sqlVersion"].ToString();

			return rslt;
		}

		internal TzCommandError bllSleep(int sleepTime = 0) {
			if(TZ_CI.ds_in != null) {
				DataTable table = TZ_CI.ds_in.Tables["Settings"];
				if(table !=  null && table.Rows.Count == 1) {
					// A Settings table with exactly one row overrides the argument; the cast needs
					// sleepTime to be stored as a boxed Int32. With the default of 0 and no
					// settings, Thread.Sleep(0) only yields the thread.
					sleepTime = (int)table.Rows[0]["sleepTime"];
				}
			}
			Thread.Sleep(TimeSpan.FromMilliseconds(sleepTime));
			return TzCommandError.ceNone;
		}

		#endregion


		// #region Log (GetLogList, GetLogArchives, GetLogContent, ClearLog): nach TzNetClient.Logs.cs verschoben (im Build)


		// RemoveDBIfNoClients: nach TzNetClient.DBDelete.cs verschoben (im Build)

		#region Help

		private TzCommandError CheckConnectionDatabase(DradeRen db, out string msg) {
			TzCommandError rslt = TzCommandError.ceNone;
			msg = null;
			try {
				using (TzSQLManager dbm = new TzSQLManager()) {
					// Connect returns null on success; any other value, even an empty string,
					// counts as an SQL error.
					msg = dbm.Connect(db.Instance, db.SSPI, db.Login, db.Password);
					if (msg != null) {
						rslt = TzCommandError.ceSQLError;
						return rslt;
					}
					dbm.Disconnect();
				}
			}
			finally {
				// An empty or null message on failure is replaced by the localized enum text. If
				// an exception is thrown, rslt is still ceNone, so msg is left unchanged.
				if (string.IsNullOrEmpty(msg) && rslt != TzCommandError.ceNone) {
					msg = TzLocalization.GetEnumText(rslt);
				}
			}
			return rslt;
		}

		internal TzCommandError bllGetUserList() {
			var list = sqlHelper.UserAccounts.OrderBy(x => x.login).ToList();
			var table = new TzDataTable(TzTable.ztUserAccount);
			foreach (var item in list) {
				// The ID is zeroed on the cached item before its row is exported.
				item.userID = 0;
				table.Rows.Add(item.Row);
			}

			TzFilter flt =
				 table.TableInfo.FilterPrimary.All
				 | TzUserAccountFrnFilter.UserGroup
				 | TzUserAccountFilter.Client
				 | TzUserAccountFilter.AllowedClients
				 ;
			// XOR toggles bits, so each of these columns is removed only if flt already contains
			// it.
			flt = flt ^ TzUserAccountFilter.Password ^ TzUserAccountFilter.DefaultDocTypeID ^ TzUserAccountFilter.DefaultTag ^ TzUserAccountFilter.TwoFAKey;
			AddOutTable(table.Export(flt));

			//UserGorups
			var tableGroups = GetUserGorupsTable();
			flt =
				 tableGroups.TableInfo.FilterPrimary.All
				 | TzUserGroupFrnFilter.Description
				 ;
			AddOutTable(tableGroups.Export(flt));

			//Client language list
			var langList = new TzDataTable(TzTable.ztLocLanguageList);
			foreach (var item in LocLanguage.Languages) {
				var row = langList.NewRow();
				row.ID = item.id;
				row[TzLocLanguageFilter.Name].Value = item.name;
				langList.Rows.Add(row);
			}
			AddOutTable(langList);

			//Клиенты
			var clientList = sqlHelper.ClientCache.Clients.OrderBy(x => x[TzClientFrnFilter.DatabaseName].StringTrimValue).ToList().OrderBy(x => x[TzClientFilter.Name].StringTrimValue);

			var clientListWithNames = new TzDataTable(TzTable.ztClient);
			foreach (var item in clientList) {
				clientListWithNames.Rows.Add(item);
			}

			TzFilter flt1 = TzFilter.EmptyFilter | TzClientFilter.Key | TzClientFilter.Name | TzClientFilter.LanguageID | TzClientFilter.Options1 | TzClientFrnFilter.DatabaseName;
			AddOutTable(clientListWithNames.Export(flt1));

			//Лицензии
			err = GetCompanyLincenses();
			// On failure, the tables already added stay in the output and the license info step is
			// skipped.
			if (err != TzCommandError.ceNone) {
				return err;
			}

			//Инфа по лицензии
			err = GetLicenseInfo();

			return err;
		}

		internal TzCommandError GetUserGroups() {
			AddOutTable(GetUserGorupsTable());
			return TzCommandError.ceNone;
		}
		private TzDataTable GetUserGorupsTable() {
			var list = sqlHelper.UserGroups.OrderBy(x => x.name).ToList();
			var table = new TzDataTable(TzTable.ztUserGroup);
			foreach (var item in list) {
				if (item.isSystem) {
					// Only system groups with these names, matched case-insensitively, get a
					// localized fixed description; other groups keep their own.
					if (item.name.EqualNoCase("Administrator")) {
						item.Row[TzUserGroupFrnFilter.Description].Value = TzLocalization.CreateText(534200, "System Account. Noneditable. Full access to database");
					}
					else if (item.name.EqualNoCase("Power User")) {
						item.Row[TzUserGroupFrnFilter.Description].Value = TzLocalization.CreateText(534201, "System Account. Limited access to database. Full access to database but deletion of data");
					}
					else if (item.name.EqualNoCase("Guest")) {
						item.Row[TzUserGroupFrnFilter.Description].Value = TzLocalization.CreateText(534202, "System Account. Limited access to database. User can only view data");
					}
				}
				item.userGroupID = 0;
				table.Rows.Add(item.Row);
			}
			return table;
		}

		internal TzCommandError bllGetUsedClients() {
			// The input must contain a UserClient table with a string login column; the failing
			// code is returned unchanged.
			if ((err = CheckOnInputValues(ds_in, "UserClient", -1, new object[] { "login", "System.String", 30, 1 })) != TzCommandError.ceNone) {
				return err;
			}

			var inTable = ds_in.Tables["UserClient"];

			var resTable = new TzDataTable(TzTable.ztUserClient);
			TzFilter flt =
				TzFilter.EmptyFilter
				| TzUserClientFilter.Key
				| TzUserClientFilter.ClientID
				| TzUserClientFilter.Login
				| TzUserClientFrnFilter.ClientName
				| TzUserClientFrnFilter.FirstName
				| TzUserClientFrnFilter.LastName
				;

			foreach (DataRow row in inTable.Rows) {
				var rowLogin = (string)row["login"];
				// Sorts by client name, then stably by ClientID compared as text, so ID "10" comes
				// before "9". A login given twice in the input adds its rows twice.
				var rows = sqlHelper.UserClientCache.UserClients
					.Where(x => x.login == rowLogin)
					.OrderBy(x => x[TzUserClientFrnFilter.ClientName].StringValue)
					.ToList()
					.OrderBy(x => x[TzUserClientFilter.ClientID].StringValue)
					.ToList();

				foreach (var item in rows) {
					resTable.Rows.Add(item);
				}
			}
			AddOutTable(resTable.Export(flt));
			return TzCommandError.ceNone;
		}

		#endregion
	}
}
