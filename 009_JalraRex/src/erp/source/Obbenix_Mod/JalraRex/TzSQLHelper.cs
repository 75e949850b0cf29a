/*
 * Manages this helper's SQL connections, one per database ID, and the copying of master users and
 * groups into a database. InitSQL resolves the target database, refuses databases that the
 * instance settings flag, opens or reuses the connection, sets DB, optionally creates groups and
 * users, runs MasterSync and resolves TZ_CI.UserID. DoneSQL clears DB and closes every connection.
 * GetUserOrCreate and GetUserGroupOrCreate insert master records into a database, switching
 * connection through InitSQL when needed. The GetDB and FindDB methods map a client GUID or a
 * login to a database.
 */
using System;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Linq;

using IxtaVik;
using JalraRex.MasterDB;

namespace JalraRex
{
    public partial class TzSQLHelper : IDisposable
	{

		public TzCommandError CheckLicenseData(bool createEmpty)
		{
			return EncryptedLicenseDataManager.CheckData(licDataService, true);
		}

		public ObbenixSqlConnection[] GetObbenixConnections()
		{
			return _obbenixConnections.Values.ToArray();
		}

		/// <summary>
		/// The database is taken from db, then from dbCache by dbID, then from the context's client
		/// or login; if none is found, sec_int_user_is_nonexist is returned.
		/// </summary>
		public TzCommandError InitSQL(
			DradeRen db = null,
			string dbID = null,
			bool getUser = true,
			bool? withLock = null,
			bool? withoutLock = false,
			bool clearPool = false,
			bool withTran = true,
			string login = null,
			bool licenseCheck = true,
			bool autoDone = false,
			string appName = null,
			bool autoCreate = false,
			List<string> logins = null,
			bool handleFault = true,
			bool readOnly = false)
		{
			// A null withLock means the lock is used exactly when the current command modifies
			// data.
			WithDBLock = withLock == null ? TZ_CI.commandInfo.IsModify : withLock.Value;

			TzCommandError rc = TzCommandError.ok;
			TzTypesSettings.Trace("BEGIN");

			if (login == null)
				login = TZ_CI.Login;

			try
			{
				if (db == null)
				{
					if (!string.IsNullOrEmpty(dbID))
					{
						db = dbCache[dbID];
					}

					if (db == null)
					{
						db = GetDB();
					}

					if (db == null)
					{
						return TzCommandError.sec_int_user_is_nonexist;
					}
				}

				// Internal contexts and commands listed in allowCommands bypass the check-needed,
				// update-needed and inactive flags.
				if (!TZ_CI.IsInternal)
				{
					DradeRen instDB = TZ_CI.InstanceSettings.DBSettings.GetDB(db.ID);
					if (instDB != null)
					{
						if (!allowCommands.Contains(TZ_CI.Cmd))
						{
							if (instDB.IsCheckNeeded)
							{
								rc = TzCommandError.database_needs_check;
								return rc;
							}

							if (instDB.IsUpdateNeeded)
							{
								rc = TzCommandError.database_needs_update;
								return rc;
							}

							if (instDB.IsInactive)
							{
								rc = TzCommandError.database_inactive;
								return rc;
							}
						}
					}
				}

				// With autoDone, existing connections are closed first, so only the new database's
				// connection remains.
				if (ObbenixSqlConnection != null && autoDone)
				{
					rc = DoneSQL(rc);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}

				ObbenixSqlConnection tc = null;
				// An existing connection for the database ID is reused without re-initialisation,
				// so arguments such as withTran or readOnly only take effect on the first open.
				if (!_obbenixConnections.TryGetValue(db.ID, out tc))
				{
					tc = new ObbenixSqlConnection(this, appName, db, clearPool, withTran, WithDBLock, licenseCheck, readOnly);
					// The lock delay is zero when withoutLock is true or the caches are not
					// initialised yet, and lockDelay otherwise.
					int delay = ((withoutLock == true || !isCacheInited) ? 0 : lockDelay);
					rc = tc.Init(delay, out message);
					DradeRen instDB = GetDB(db.ID);
					if (rc == TzCommandError.ok)
					{
						if (instDB != null)
						{
							instDB.Error = rc;
							instDB.Message = string.Empty;
						}
					}
					else
					{
						// Only an SQL operation fault, when handleFault is set, marks the database
						// as locked in the instance settings; other errors leave its status
						// unchanged.
						if (rc == TzCommandError.sql_operation_fault && handleFault)
						{
							if (instDB != null)
							{
								instDB.Error = TzCommandError.database_is_locked;
								instDB.Message = TzErrorProvider.ErrorMessage(instDB.Error);
							}
						}

						return rc;
					}

					_obbenixConnections[db.ID] = tc;
				}

				// DB is assigned only after a connection exists, so a failed initialisation
				// returns before changing it.
				this.DB = new DradeRen(db, false, false);

				if (autoCreate)
				{
					rc = CreateGroupsAndUsers(DBID, logins);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}

				if (!TZ_CI.IsInternal)
				{
					MasterSync();
				}

				// A user missing from the database leaves UserID at -1 unless autoCreate creates
				// the user.
				if (!TZ_CI.IsSysLogin && getUser)
				{
					UserAccount user = FindUser(login, DBID);
					if (user == null)
					{
						if (autoCreate)
						{
							rc = GetUserOrCreate(login, DBID, out user);
							if (rc != TzCommandError.ok)
							{
								return rc;
							}
						}
					}

					TZ_CI.UserID = user == null ? -1 : user.userID;
				}
			}
			catch (Exception ex)
			{
				TzServer.LogException("TzSQLHelper.InitSQL", ex);
				throw ex;
			}
			finally
			{
				TzTypesSettings.Trace("END");
			}

			return rc;
		}

		/// <summary>
		/// Clears DB and removes connections one by one, taking the last key each time, and passes
		/// err and clearPool to each Done call. Exceptions are logged and not rethrown, and err is
		/// returned unchanged.
		/// </summary>
		public TzCommandError DoneSQL(TzCommandError err, bool clearPool = false)
		{
			TzTypesSettings.Trace("BEGIN");

			try
			{
				DB = null;
				while (_obbenixConnections.Count > 0)
				{
					string key = _obbenixConnections.Last().Key;
					ObbenixSqlConnection tc;
					// TryRemove can fail if the entry is already gone, in which case the loop
					// simply checks the count again.
					if (_obbenixConnections.TryRemove(key, out tc))
					{
						tc.Done(err, clearPool);
					}
				}
			}
			catch (Exception ex)
			{
				TzServer.LogMessage(null, TZ_CI.IDString + " Exception: " + ex.Message, 1);
				TzServer.LogException("TzSQLHelper.DoneSQL", ex);
			}
			finally
			{
				TzTypesSettings.Trace("END");
			}

			return err;
		}

		/// <summary>
		/// Ensures every system group exists in dbID before creating the listed logins, so those
		/// users can resolve their groups. It stops at the first failure.
		/// </summary>
		public TzCommandError CreateGroupsAndUsers(string dbID, List<string> logins)
		{
			TzCommandError rc = TzCommandError.ok;
			List<string> sysGroupNames = UserGroups.Where(ug => ug.isSystem).Select(ug => ug.name).ToList();
			foreach (string sysGroupName in sysGroupNames)
			{
				UserGroup dbUserGroup = FindUserGroup(sysGroupName, dbID);
				if (dbUserGroup == null)
				{
					rc = GetUserGroupOrCreate(sysGroupName, dbID, out dbUserGroup);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}
			}

			if (logins != null)
			{
				foreach (string login in logins)
				{
					UserAccount dbUser = FindUser(login, dbID);
					if (dbUser == null)
					{
						rc = GetUserOrCreate(login, dbID, out dbUser);
						if (rc != TzCommandError.ok)
						{
							return rc;
						}
					}
				}
			}

			return rc;
		}

		/// <summary>
		/// For each master group and then each master user that is cached for the current database,
		/// it updates the database row when the master's sync time is later. Records present on
		/// only one side are left alone. The database copies come from FindUserGroup and FindUser
		/// as master copies stamped with database IDs, so the update writes master data into the
		/// row selected by that ID.
		/// </summary>
		public TzCommandError MasterSync()
		{
			TzCommandError rc = TzCommandError.ok;

			TzDBManager dbm = DBM;

			List<UserGroup> masterUserGroups = UserGroups;
			List<UserGroup> dbUserGroups = GetDBUserGroupsByDBID(DBID);
			foreach (UserGroup masterUserGroup in masterUserGroups)
			{
				UserGroup dbUserGroup = dbUserGroups.Find(ug => ug.name.EqualNoCase(masterUserGroup.name));
				if (dbUserGroup != null)
				{
					if (masterUserGroup.syncTime > dbUserGroup.syncTime)
					{
						dbm.DataRow = dbUserGroup.RowCopy;

						dbm.SelFlt = dbm.SelFlt.All;
						dbm.FrnFlt = dbm.FrnFlt.All;
						dbm.UpdFlt = UpdUserGroupFilter;

						dbm.Criteria.Add(TzUserGroupFilter.UserGroupID, TzSQLOperator.IsEqual, dbUserGroup.userGroupID);
						rc = dbm.dbUpdate(out int nRows);
						if (rc != TzCommandError.ok)
						{
							return rc;
						}

						if (nRows != 1)
						{
							TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserGroup '" + dbUserGroup.name + "' not found in db '" + DBID + "'.", 1);
							return TzCommandError.unknown;
						}

						// Advancing the cached sync time makes the next run skip this group.
						dictDBUserGroupIDs[DBID][dbUserGroup.name].syncTime = masterUserGroup.syncTime;
					}
				}
			}

			List<UserAccount> masterUsers = UserAccounts;
			List<UserAccount> dbUsers = GetDBUsersByDBID(DBID);
			foreach (UserAccount masterUser in masterUsers)
			{
				UserAccount dbUser = dbUsers.Find(u => u.login.EqualNoCase(masterUser.login));
				if (dbUser != null)
				{
					if (masterUser.syncTime > dbUser.syncTime)
					{
						dbm.DataRow = dbUser.RowCopy;

						dbm.SelFlt = dbm.SelFlt.All;
						dbm.FrnFlt = dbm.FrnFlt.All;
						dbm.UpdFlt = UpdUserFilter;

						dbm.Criteria.Add(TzUserAccountFilter.UserID, TzSQLOperator.IsEqual, dbUser.userID);
						rc = dbm.dbUpdate(out int nRows);
						if (rc != TzCommandError.ok)
						{
							return rc;
						}

						if (nRows != 1)
						{
							TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserAccount '" + dbUser.login + "' not found in db '" + DBID + "'.", 1);
							return TzCommandError.unknown;
						}

						dictDBUserIDs[DBID][dbUser.login].syncTime = masterUser.syncTime;
					}
				}
			}

			return rc;
		}

		/// <summary>
		/// Returns the cached database copy when one exists. Otherwise it requires a master
		/// account, ensures its group exists in dbID and inserts a copy of the master. It refuses
		/// if a row with that login already exists, because the cache does not know that row.
		/// </summary>
		public TzCommandError GetUserOrCreate(string userLogin, string dbID, out UserAccount user)
		{
			if (string.IsNullOrEmpty(dbID))
			{
				throw new ArgumentNullException("dbID");
			}

			TzCommandError rc = TzCommandError.ok;
			user = FindUser(userLogin, dbID);
			if (user == null)
			{
				UserAccount masterUser = userService.GetUser(userLogin, false, true);
				if (masterUser == null)
				{
					return TzCommandError.login_is_nonexist;
				}

				UserGroup userGroup = FindUserGroup(masterUser.userGroupName, dbID);
				if (userGroup == null)
				{
					rc = GetUserGroupOrCreate(masterUser.userGroupName, dbID, out userGroup);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}

				// InitSQL is called without autoDone, so the previous connection stays open
				// alongside the new one.
				if (!DBID.EqualNoCase(dbID))
				{
					DradeRen db = TZ_CI.InstanceSettings.DBSettings[dbID];
					rc = InitSQL(db);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}

				TzDBManager dbm = DBM;

				dbm.Table = TzTable.ObbenixUserAccount;
				dbm.Criteria.Add(TzUserAccountFilter.Login, TzSQLOperator.IsEqual, userLogin);
				rc = dbm.dbCount(out int nCount);
				if (rc != TzCommandError.ok)
				{
					return rc;
				}
				if (nCount > 0)
				{
					TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserAccount '" + userLogin + "' allready exist in db '" + dbID + "'.", 1);
					return TzCommandError.unknown;
				}

				dbm.DataRow = masterUser.RowCopyNew;
				// The master's group ID is replaced by the group's ID in this database.
				dbm.DataRow[TzUserAccountFilter.UserGroupID].Value = userGroup.userGroupID;

				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.All;
				rc = dbm.dbInsert(out TzDataTable td);
				if (rc != TzCommandError.ok)
				{
					return rc;
				}

				if (td.Rows.Count != 1)
				{
					TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserAccount '" + userLogin + "' not found in db '" + dbID + "'.", 1);
					return TzCommandError.unknown;
				}

				TzDataRow userRow = td.Rows[0];
				// The database ID is set on the returned row before the user is built, so UseUser
				// registers it under dbID.
				userRow[TzUserAccountFrnFilter.DBID].Value = dbID;
				user = new UserAccount(userRow);
				UseUser(user, user.dbID, user.userID);
			}
			return rc;
		}

		/// <summary>
		/// Works like GetUserOrCreate for groups, inserting the master group's new-row copy
		/// unchanged.
		/// </summary>
		public TzCommandError GetUserGroupOrCreate(string userGroupName, string dbID, out UserGroup userGroup)
		{
			if (string.IsNullOrEmpty(dbID))
			{
				throw new ArgumentNullException("dbID");
			}

			TzCommandError rc = TzCommandError.ok;
			userGroup = FindUserGroup(userGroupName, dbID);
			if (userGroup == null)
			{
				UserGroup masterUserGroup = userGroupService.GetUserGroup(userGroupName, false, true);
				if (masterUserGroup == null)
				{
					return TzCommandError.group_is_nonexist;
				}

				if (!DBID.EqualNoCase(dbID))
				{
					DradeRen db = TZ_CI.InstanceSettings.DBSettings[dbID];
					rc = InitSQL(db);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}

				TzDBManager dbm = DBM;

				dbm.Table = TzTable.ObbenixUserGroup;
				dbm.Criteria.Add(TzUserGroupFilter.Name, TzSQLOperator.IsEqual, userGroupName);
				rc = dbm.dbCount(out int nCount);
				if (rc != TzCommandError.ok)
				{
					return rc;
				}
				if (nCount > 0)
				{
					TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserGroup '" + userGroupName + "' allready exist in db '" + dbID + "'.", 1);
					return TzCommandError.unknown;
				}

				dbm.DataRow = masterUserGroup.RowCopyNew;

				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.All;
				rc = dbm.dbInsert(out TzDataTable td);
				if (rc != TzCommandError.ok)
				{
					return rc;
				}

				if (td.Rows.Count != 1)
				{
					TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserGroup '" + userGroupName + "' not found in db '" + dbID + "'.", 1);
					return TzCommandError.unknown;
				}

				TzDataRow userGroupRow = td.Rows[0];
				userGroupRow[TzUserGroupFrnFilter.DBID].Value = dbID;
				userGroup = new UserGroup(userGroupRow);
				UseUserGroup(userGroup, userGroup.dbID, userGroup.userGroupID, false);
			}
			return rc;
		}

		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#region GetDB

		/// <summary>
		/// Tries the context's client GUID first and then the login, whose first match favours the
		/// client's database.
		/// </summary>
		public DradeRen GetDB()
		{
			DradeRen db = FindDB(TZ_CI.ClientGUID);
			if (db == null)
			{
				db = FindDB(TZ_CI.Login);
			}
			return db;
		}

		/// <summary>
		/// Moves the current database to the front of the configured list when it is not already
		/// first.
		/// </summary>
		public DradeRen[] GetDatabases()
		{
			List<DradeRen> list = settings.GetDatabases(true, true).ToList();
			if (list.Count == 0)
			{
				return new DradeRen[0];
			}

			DradeRen db = GetDB();
			if (db != null)
			{
				if (db.ID != list[0].ID)
				{
					TzServer.LogMessage("GetDatabases - databases swapped: '" + db.ID + "', '" + list[0].ID + "'", 0);
					db = list.Find((i) => i.ID == db.ID);
					list.Remove(db);
					list.Insert(0, db);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Matches the ID case-insensitively in the instance settings, and falls back to dbCache
		/// only when withCache is set.
		/// </summary>
		public DradeRen GetDB(string dbID, bool withCache = false)
		{
			DradeRen rc = TZ_CI.InstanceSettings.DBSettings.Databases.ToList().Find((x) => x.ID.EqualNoCase(dbID));
			if (rc == null && withCache)
			{
				rc = dbCache[dbID];
			}
			return rc;
		}

		public DradeRen FindDB(Guid clientGUID)
		{
			return FindDB(clientGUID, out TzDataRow client);
		}

		public DradeRen FindDB(Guid clientGUID, out int clientID)
		{
			DradeRen db = FindDB(clientGUID, out TzDataRow client);
			clientID = client.ID;
			return db;
		}

		/// <summary>
		/// The client is always a Client row; it stays empty when the GUID is not cached, and in
		/// that case null is returned.
		/// </summary>
		public DradeRen FindDB(Guid clientGUID, out TzDataRow client)
		{
			client = new TzDataRow(TzTable.Client);
			TzDataRow cacheClient = clientCache[clientGUID];
			if (cacheClient == null)
			{
				return null;
			}

			client.Import(cacheClient);

			string dbID = cacheClient[TzClientFrnFilter.DatabaseID].StringTrimValue;
			DradeRen db = settings.DBSettings[dbID];
			return db;
		}

		public DradeRen FindDB(string login)
		{
			List<UserAccount> users = GetDBUsersByLogin(login);
			if (users.Count > 0)
			{
				string dbID = users[0].dbID;
				DradeRen db = settings.DBSettings[dbID];
				return db;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Reconnects only when DB is unset or points to another database. The context's ClientID
		/// is updated only when the GUID is the context's own.
		/// </summary>
		public TzCommandError SetClientDB(Guid clientGUID, bool? withLock = null, bool withTran = true)
		{
			DradeRen db = FindDB(clientGUID, out int clientID);
			if (db == null)
			{
				return TzCommandError.ClientNotExists;
			}

			if (DB == null || !DB.ID.EqualNoCase(db.ID))
			{
				TzCommandError rc = InitSQL(db, withLock: withLock, withoutLock: false, withTran: withTran);
				if (rc != TzCommandError.ok)
				{
					return rc;
				}
			}

			if (TZ_CI.ClientGUID == clientGUID)
			{
				TZ_CI.ClientID = clientID;
			}

			return TzCommandError.ok;
		}
	}
}
