/*
 * Keeps two per-database caches, dictDBUserIDs and dictDBUserGroupIDs, keyed first by database ID
 * and then by login or group name. Each entry holds the row ID, sync time and database ID of a
 * master user account or group as it exists in that database. UseUser and UseUserGroup read or add
 * these entries and stamp the passed object with the result. The Refresh methods reconcile rows
 * read from a database with the master records held by userService and userGroupService, write
 * rows back when needed, and then register them. The Find and GetDB methods answer queries from
 * the caches, and the Delete methods remove entries and, optionally, the master record.
 */
using System;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

using IxtaVik;
using JalraRex.MasterDB;

namespace JalraRex
{
    public partial class TzSQLHelper : IDisposable
    {
		#region UserAccount & UserGroup
		/// <summary>
		/// Stamps the user with the ID, sync time and database ID cached under its login for dbID,
		/// adding an entry first if none exists; with delete it removes the entry instead. A null
		/// dbID is stored under the empty-string key. The userID argument only matters when the
		/// login is not cached yet: a first call with 42 stores 42, and a later call with -1 still
		/// yields 42.
		/// </summary>
		public UserAccount UseUser(UserAccount user, string dbID, int userID = -1, bool delete = false)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}

			if (string.IsNullOrEmpty(user.login))
			{
				throw new ArgumentNullException("user.login");
			}

			if (dbID == null)
			{
				dbID = string.Empty;
			}

			Dictionary<string, DictData> dict;
			// Deleting from an unknown database throws, while deleting a login that a known
			// database does not hold simply returns the user.
			if (dictDBUserIDs.ContainsKey(dbID))
			{
				dict = dictDBUserIDs[dbID];
				if (delete)
				{
					dict.Remove(user.login);
					// The database's dictionary is dropped once its last login is removed, so a
					// later lookup of that dbID takes the not-found path.
					if (dict.Count == 0)
					{
						dictDBUserIDs.TryRemove(dbID, out dict);
					}
					return user;
				}
			}
			else
			{
				if (delete)
				{
					throw new Exception("Delete UserAccount '" + user.login + "' from database '" + dbID + "' - dbID not exists");
				}
				// Logins are compared case-insensitively, so "Admin" and "admin" share one entry.
				dict = new Dictionary<string, DictData>(StringComparer.OrdinalIgnoreCase);
				dictDBUserIDs.TryAdd(dbID, dict);
			}

			// An existing entry overrides both the userID argument and the user's own syncTime.
			if (dict.ContainsKey(user.login))
			{
				DictData data = dict[user.login];
				user.userID = data.ID;
				user.syncTime = data.syncTime;
				user.dbID = data.dbID;
			}
			else
			{
				user.userID = userID;
				DictData data = new DictData
				{
					ID = userID,
					dbID = dbID,
					syncTime = user.syncTime
				};
				dict.Add(user.login, data);
			}

			// The group is resolved in the same database; its sar is copied into the row, and the
			// group FID becomes -1 when the group is not found.
			UserGroup userGroup = FindUserGroup(user.userGroupName, dbID);
			if (userGroup != null)
			{
				user.Row[TzUserAccountFrnFilter.SaR].Value = userGroup.sar;
			}
			user.dbID = dbID;
			user.userGroupFID = userGroup != null ? userGroup.userGroupID : -1;
			// A language FID of -1 means none is set, so the product language is used.
			if (user.currLocLanguageFID == -1)
			{
				user.currLocLanguageFID = TzTypesSettings.ProductLanguageFID;
			}

			// A client GUID that the client cache does not know is reset to Guid.Empty.
			if (user.currClientGUID != Guid.Empty && clientCache[user.currClientGUID] == null)
			{
				user.currClientGUID = Guid.Empty;
			}

			return user;
		}

		/// <summary>
		/// For each database user row, takes the global syncObj lock and then the per-login lock,
		/// and reconciles the row with the master account. A missing master is created from the row
		/// and stamped with _syncTime. An existing master sends its data back into the row whenever
		/// the sync times differ. Rows flagged syncNeeded are written by user ID. The first error
		/// returns at once and leaves the remaining rows unprocessed.
		/// </summary>
		public TzCommandError RefreshUsers(List<TzDataRow> users, bool isSetInactiveUsers)
		{
			TzCommandError rc = TzCommandError.ok;

			lock (syncObj)
			{
				foreach (TzDataRow dataUserRow in users)
				{
					UserAccount dataUser = new UserAccount(dataUserRow);
					// "Guest" is used only when neither the row nor the master names a group.
					string userGroupName = "Guest";

					lock (userService.GetLock(dataUser.login))
					{
						UserAccount masterUser = userService.GetUser(dataUser.login, false, true);
						// A sync time at or below SQL Server's minimum datetime means the row was
						// never synced, so it is written back.
						if (dataUser.syncTime <= SqlDateTime.MinValue.Value)
						{
							dataUser.syncNeeded = true;
						}

						if (masterUser == null)
						{
							if (string.IsNullOrWhiteSpace(dataUser.userGroupName))
							{
								dataUser.userGroupName = userGroupName;
								if (isSetInactiveUsers)
								{
									dataUser.isInactive = true;
								}
							}

							dataUser.syncNeeded = true;
							dataUser.syncTime = _syncTime;
							// Outside init mode, new master users are created inactive when
							// isSetInactiveUsers is set, even if they name a group.
							if (!IsInitMode && isSetInactiveUsers)
							{
								dataUser.isInactive = true;
							}
							masterUser = new UserAccount(dataUser);
							masterUser.syncTime = _syncTime;
							rc = userService.NewUser(masterUser);
							if (rc != TzCommandError.ok)
							{
								return rc;
							}
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(masterUser.userGroupName))
							{
								userGroupName = masterUser.userGroupName;
							}

							if (string.IsNullOrWhiteSpace(dataUser.userGroupName))
							{
								if (isSetInactiveUsers)
								{
									dataUser.isInactive = true;
								}
								dataUser.userGroupName = userGroupName;
								dataUser.syncNeeded = true;
							}

							// The most recent client use wins: the master takes the row's time and
							// client GUID, and its cache entry is updated.
							if (masterUser.useClientTime < dataUser.useClientTime)
							{
								masterUser.useClientTime = dataUser.useClientTime;
								masterUser.currClientGUID = dataUser.currClientGUID;
								UserService.ProcessCacheData(masterUser, false, true);
							}

							// Any difference in sync time, not only an older one, makes the
							// database row take the master's data.
							if (dataUser.syncTime != masterUser.syncTime)
							{
								dataUser.Import(masterUser, null);
								dataUser.syncNeeded = true;
							}
						}
					}

					// This runs outside the per-login lock. A missing group is created in the
					// row's database, and the user stays flagged for writing because its group FID
					// changes.
					UserGroup userGroup = FindUserGroup(dataUser.userGroupName, dataUser.dbID);
					if (userGroup == null)
					{
						if (isSetInactiveUsers)
						{
							dataUser.isInactive = true;
						}
						dataUser.userGroupFID = -1;
						dataUser.syncNeeded = true;
						rc = GetUserGroupOrCreate(dataUser.userGroupName, dataUser.dbID, out userGroup);
						if (rc != TzCommandError.ok)
						{
							return rc;
						}
					}
					dataUser.userGroupName = userGroup.name;
					dataUser.userGroupFID = userGroup.userGroupID;
					dataUser.sar = userGroup.sar;

					if (dataUser.syncNeeded)
					{
						TzDBManager dbm = DBM;
						dbm.DataRow = dataUser.RowCopy;

						dbm.SelFlt = dbm.SelFlt.All;
						dbm.UpdFlt = UpdUserFilter;
						dbm.Criteria.Add(TzUserAccountFilter.UserID, TzSQLOperator.IsEqual, dataUser.userID);
						int nRows = 0;
						rc = dbm.dbUpdate(out nRows);
						if (rc != TzCommandError.ok)
						{
							return rc;
						}

						// The update must hit exactly one row; zero or several rows are logged and
						// returned as unknown.
						if (nRows != 1)
						{
							TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: UserAccount '" + dataUser.login + "' not found in db '" + dataUser.dbID + "'.", 1);
							return TzCommandError.unknown;
						}
					}

					UseUser(dataUser, dataUser.dbID, dataUser.userID);
				}
			}

			return rc;
		}

		/// <summary>
		/// Requires the master user to exist. With dbID, it refreshes the login's client entries in
		/// that database, removes only that database's cache entry and returns the database copy,
		/// which may be null, leaving the master alone. Otherwise it removes each listed database
		/// copy and, when deleteMaster is set, refreshes all of the login's clients, deletes the
		/// master and returns it.
		/// </summary>
		public UserAccount DeleteUser(string login, string dbID = null, List<UserAccount> dbUsers = null, bool deleteMaster = true)
		{
			if (string.IsNullOrEmpty(login))
			{
				throw new ArgumentNullException("login");
			}
			UserAccount user = userService.GetUser(login, false, true);
			if (user == null)
			{
				throw new Exception("UserAccount '" + login + "' not exists");
			}

			if (!string.IsNullOrEmpty(dbID))
			{
				UserClientCache.FindUserClients(login, Guid.Empty, dbID).ForEach(x => UserClientCache.Refresh(x, true));

				UserAccount dbUser = FindUser(login, dbID);
				if (dbUser != null)
				{
					UseUser(dbUser, dbID, delete: true);
				}

				return dbUser;
			}

			if (dbUsers != null)
			{
				foreach (UserAccount dbUser in dbUsers)
				{
					UserClientCache.FindUserClients(login, Guid.Empty, dbUser.dbID).ForEach(x => UserClientCache.Refresh(x, true));
					UseUser(dbUser, dbUser.dbID, delete: true);
				}
			}

			if (deleteMaster)
			{
				UserClientCache.FindUserClients(login, Guid.Empty).ForEach(x => UserClientCache.Refresh(x, true));
				userService.DeleteUser(user);
			}

			return user;
		}

		/// <summary>
		/// Builds a database copy of every login cached for dbID through FindUser, skipping logins
		/// whose master is gone, sorted by login. An unknown database yields an empty list.
		/// </summary>
		public List<UserAccount> GetDBUsersByDBID(string dbID)
		{
			if (string.IsNullOrEmpty(dbID))
			{
				throw new ArgumentNullException("dbID");
			}
			List<UserAccount> rc = new List<UserAccount>();
			if (dictDBUserIDs.ContainsKey(dbID))
			{
				foreach (string login in dictDBUserIDs[dbID].Keys)
				{
					UserAccount ua = FindUser(login, dbID);
					if (ua != null)
					{
						rc.Add(ua);
					}
				}
			}
			return rc.OrderBy(x => x.login).ToList();
		}

		/// <summary>
		/// Returns one database copy per cached database that holds the login, skipping databases
		/// that fail IsOK when checkDB is set. When several match, the current client's database is
		/// moved to the front, because FindDB(login) takes the first entry.
		/// </summary>
		public List<UserAccount> GetDBUsersByLogin(string login, bool checkDB = true)
		{
			if (string.IsNullOrEmpty(login))
			{
				throw new ArgumentNullException("login");
			}
			List<UserAccount> rc = new List<UserAccount>();

			UserAccount masterUser = userService.GetUser(login, false, true);
			if (masterUser == null)
			{
				return rc;
			}

			foreach (string dbID in dictDBUserIDs.Keys)
			{
				if (checkDB && !settings.DBSettings.IsOK(dbID))
				{
					continue;
				}

				UserAccount ua = FindUser(login, dbID, masterUser);
				if (ua != null)
				{
					rc.Add(ua);
				}
			}

			if (rc.Count > 1 && TZ_CI.ClientGUID != Guid.Empty)
			{
				DradeRen db = FindDB(TZ_CI.ClientGUID);
				if (db != null)
				{
					// Example: the list is [DB1, DB2] and the client's database is DB2, so it
					// becomes [DB2, DB1].
					if (rc[0].dbID != db.ID)
					{
						UserAccount ua = rc.Where(u => u.dbID == db.ID).FirstOrDefault();
						if (ua != null)
						{
							rc.Remove(ua);
							rc.Insert(0, ua);
						}
					}
				}
			}

			return rc;
		}

		/// <summary>
		/// Returns the most recently used client row for the login among rows with a non-empty
		/// client GUID and a database that passes IsOK, or null if there is none.
		/// </summary>
		public TzDataRow FindUserClient(string login)
		{
			return UserClientCache.UserClients.Where((uc) => uc[TzUserClientFrnFilter.UserLogin].StringTrimValue.EqualNoCase(login)
				&& uc[TzUserClientFrnFilter.ClientGUID].GuidValue != Guid.Empty
				&& settings.DBSettings.IsOK(uc[TzUserClientFrnFilter.DBID].StringTrimValue))
				.OrderByDescending(uc => uc[TzUserClientFilter.UsedTime].DateTimeValue)
				.FirstOrDefault();
		}

        public List<TzDataRow> FindUserClients(string login)
        {
			return UserClientCache.UserClients.Where((uc) => uc[TzUserClientFrnFilter.UserLogin].StringTrimValue.EqualNoCase(login)
				&& uc[TzUserClientFrnFilter.ClientGUID].GuidValue != Guid.Empty
				&& settings.DBSettings.IsOK(uc[TzUserClientFrnFilter.DBID].StringTrimValue))
				.OrderByDescending(uc => uc[TzUserClientFilter.UsedTime].DateTimeValue)
				.ToList();
		}

		/// <summary>
		/// Matches the login and the exact GUID only, with no database check and no ordering.
		/// </summary>
		public TzDataRow FindUserClient(string login, Guid clientGUID)
		{
			return UserClientCache.UserClients.Where((item) => item[TzUserClientFrnFilter.UserLogin].StringTrimValue.EqualNoCase(login)
				&& item[TzUserClientFrnFilter.ClientGUID].GuidValue == clientGUID).FirstOrDefault();
		}

		/// <summary>
		/// Without dbID, returns the master object itself. With dbID, returns a copy stamped with
		/// that database's ID, or null when the cache has no entry for the login there. Passing
		/// masterUser skips the service lookup.
		/// </summary>
		public UserAccount FindUser(string login, string dbID = null, UserAccount masterUser = null)
		{
			if (string.IsNullOrEmpty(login))
			{
				throw new ArgumentNullException("login");
			}


			if (masterUser == null)
            {
				masterUser = userService.GetUser(login, false, true);
				if (masterUser == null)
				{
					return null;
				}
			}

			if (string.IsNullOrEmpty(dbID))
			{
				return masterUser;
			}

			// A copy is used so that the database-specific ID and dbID do not overwrite the master
			// object.
			UserAccount copy = new UserAccount(masterUser);
			if (dictDBUserIDs.ContainsKey(dbID))
			{
				if (dictDBUserIDs[dbID].ContainsKey(login))
				{
					UseUser(copy, dbID);
					// An entry registered with -1 counts as unresolved, and reading it is treated
					// as an error.
					if (copy.userID == -1)
					{
						throw new Exception("UserAccount '" + login + "' not exist in database '" + dbID + "'");
					}

					return copy;
				}
			}
			return null;
		}

		/// <summary>
		/// Works like UseUser for groups: names are case-insensitive and a null dbID maps to the
		/// empty string, but there is no language, client or group handling.
		/// </summary>
		public UserGroup UseUserGroup(UserGroup userGroup, string dbID, int userGroupID = -1, bool delete = false)
		{
			if (userGroup == null)
			{
				throw new ArgumentNullException("userGroup");
			}

			if (string.IsNullOrEmpty(userGroup.name))
			{
				throw new ArgumentNullException("userGroup.name");
			}

			if (dbID == null)
			{
				dbID = string.Empty;
			}

			Dictionary<string, DictData> dict;
			if (dictDBUserGroupIDs.ContainsKey(dbID))
			{
				dict = dictDBUserGroupIDs[dbID];
				if (delete)
				{
					dict.Remove(userGroup.name);
					if (dict.Count == 0)
					{
						dictDBUserGroupIDs.TryRemove(dbID, out dict);
					}
					return userGroup;
				}
			}
			else
			{
				if (delete)
				{
					throw new Exception("Delete UserGroup '" + userGroup.name + "' from database '" + dbID + "' - dbID not exists");
				}
				dict = new Dictionary<string, DictData>(StringComparer.OrdinalIgnoreCase);
				dictDBUserGroupIDs.TryAdd(dbID, dict);
			}

			if (dict.ContainsKey(userGroup.name))
			{
				DictData data = dict[userGroup.name];
				userGroup.userGroupID = data.ID;
				userGroup.syncTime = data.syncTime;
				userGroup.dbID = data.dbID;
			}
			else
			{
				userGroup.userGroupID = userGroupID;
				DictData data = new DictData
				{
					ID = userGroupID,
					syncTime = userGroup.syncTime,
					dbID = dbID
				};
				dict.Add(userGroup.name, data);
			}

			userGroup.dbID = dbID;

			return userGroup;
		}

		/// <summary>
		/// Works like RefreshUsers for groups, except that the database write and the cache
		/// registration both happen inside the per-name lock, and a new master group is built
		/// straight from the row as it was read.
		/// </summary>
		public TzCommandError RefreshUserGroups(List<TzDataRow> userGroups)
		{
			TzCommandError rc = TzCommandError.ok;
			lock (syncObj)
			{
				foreach (TzDataRow dataUserGroupRow in userGroups)
				{
					UserGroup dataUserGroup = new UserGroup(dataUserGroupRow);
					if (dataUserGroup.syncTime <= SqlDateTime.MinValue.Value)
					{
						dataUserGroup.syncNeeded = true;
					}

					lock (userGroupService.GetLock(dataUserGroup.name))
					{
						UserGroup masterUserGroup = userGroupService.GetUserGroup(dataUserGroup.name, false, true);
						if (masterUserGroup == null)
						{
							dataUserGroup.syncNeeded = true;
							dataUserGroup.syncTime = _syncTime;
							// Both the row and the new master are stamped with the same _syncTime,
							// so they start out equal.
							masterUserGroup = new UserGroup(dataUserGroupRow);
							masterUserGroup.syncTime = _syncTime;
							rc = userGroupService.NewUserGroup(masterUserGroup);
							if (rc != TzCommandError.ok)
							{
								return rc;
							}
						}
						else
						{
							if (dataUserGroup.syncTime != masterUserGroup.syncTime)
							{
								dataUserGroup.Import(masterUserGroup, null);
								dataUserGroup.syncNeeded = true;
							}
						}

						if (dataUserGroup.syncNeeded)
						{
							TzDBManager dbm = DBM;
							dbm.DataRow = dataUserGroup.RowCopy;
							dbm.SelFlt = dbm.SelFlt.All;
							dbm.UpdFlt = UpdUserGroupFilter;
							dbm.Criteria.Add(TzUserGroupFilter.UserGroupID, TzSQLOperator.IsEqual, dataUserGroup.userGroupID);
							int nRows = 0;
							rc = dbm.dbUpdate(out nRows);
							if (rc != TzCommandError.ok)
							{
								return rc;
							}
							if (nRows != 1)
							{
								TzServer.LogMessage(null, TZ_CI.IDString + " FAULT: Usergroup '" + dataUserGroup.name + "' not found in db '" + dataUserGroup.dbID + "'.", 1);
								return TzCommandError.unknown;
							}
						}
						UseUserGroup(dataUserGroup, dataUserGroup.dbID, dataUserGroup.userGroupID);
					}
				}
			}
			return rc;
		}

		/// <summary>
		/// Requires the master group to exist. With dbID, it removes only that database's entry and
		/// returns the database copy, which may be null. Otherwise it removes the listed copies
		/// and, when deleteMaster is set, deletes the master and returns it.
		/// </summary>
		public UserGroup DeleteUserGroup(string userGroupName, string dbID = null, List<UserGroup> dbUserGroups = null, bool deleteMaster = true)
		{
			if (string.IsNullOrEmpty(userGroupName))
			{
				throw new ArgumentNullException("userGroupName");
			}
			UserGroup userGroup = userGroupService.GetUserGroup(userGroupName, false, true);
			if (userGroup == null)
			{
				throw new Exception("UserGroup '" + userGroupName + "' not exists");
			}

			UserClientCache.FindUserClients(userGroupName, Guid.Empty, dbID).ForEach(x => UserClientCache.Refresh(x, true));

			if (!string.IsNullOrEmpty(dbID))
			{
				UserGroup dbUserGroup = FindUserGroup(userGroupName, dbID);
				if (dbUserGroup != null)
				{
					UseUserGroup(dbUserGroup, dbID, delete: true);
				}
				return dbUserGroup;
			}

			if (dbUserGroups != null)
			{
				foreach (UserGroup dbUserGroup in dbUserGroups)
				{
					UseUserGroup(dbUserGroup, dbUserGroup.dbID, delete: true);
				}
			}

			if (deleteMaster)
			{
				userGroupService.DeleteUserGroup(userGroup);
			}

			return userGroup;
		}

		public List<UserGroup> GetDBUserGroupsByDBID(string dbID)
		{
			if (string.IsNullOrEmpty(dbID))
			{
				throw new ArgumentNullException("dbID");
			}
			List<UserGroup> rc = new List<UserGroup>();
			if (dictDBUserGroupIDs.ContainsKey(dbID))
			{
				foreach (string userGroupName in dictDBUserGroupIDs[dbID].Keys)
				{
					UserGroup ua = FindUserGroup(userGroupName, dbID);
					if (ua != null)
					{
						rc.Add(ua);
					}
				}
			}

			return rc.OrderBy(x => x.name).ToList();
		}

		/// <summary>
		/// Unlike the user variant, the results are sorted by database ID, with no preference for
		/// the client's database.
		/// </summary>
		public List<UserGroup> GetDBUserGroupsByName(string userGroupName, bool checkDB = true)
		{
			if (string.IsNullOrEmpty(userGroupName))
			{
				throw new ArgumentNullException("userGroupName");
			}
			List<UserGroup> rc = new List<UserGroup>();

			UserGroup masterUserGroup = userGroupService.GetUserGroup(userGroupName, false, true);
			if (masterUserGroup == null)
			{
				return rc;
			}

			foreach (string dbID in dictDBUserGroupIDs.Keys)
			{
				if (checkDB && !settings.DBSettings.IsOK(dbID))
				{
					continue;
				}

				UserGroup ua = FindUserGroup(userGroupName, dbID, masterUserGroup);
				if (ua != null)
				{
					rc.Add(ua);
				}
			}

			return rc.OrderBy(x => x.dbID).ToList();
		}

		/// <summary>
		/// Works like FindUser: without dbID it returns the master group itself; otherwise it
		/// returns a stamped copy, or null when the database has no entry for the name.
		/// </summary>
		public UserGroup FindUserGroup(string userGroupName, string dbID = null, UserGroup masterUserGroup = null)
		{
			if (string.IsNullOrEmpty(userGroupName))
			{
				throw new ArgumentNullException("userGroupName");
			}

			if (masterUserGroup == null)
			{
				masterUserGroup = userGroupService.GetUserGroup(userGroupName, false, true);
				if (masterUserGroup == null)
				{
					return null;
				}
			}

			if (string.IsNullOrEmpty(dbID))
			{
				return masterUserGroup;
			}

			UserGroup copy = new UserGroup(masterUserGroup);
			if (dictDBUserGroupIDs.ContainsKey(dbID))
			{
				if (dictDBUserGroupIDs[dbID].ContainsKey(userGroupName))
				{
					UseUserGroup(copy, dbID);
					if (copy.userGroupID == -1)
					{
						throw new Exception("UserGroup'" + userGroupName + "' not exist in database '" + dbID + "'");
					}

					return copy;
				}
			}
			return null;
		}

		/// <summary>
		/// Closes all connections through DoneSQL with the context's current error, then removes
		/// this helper from the context's SqlHelpers under ExecuteThreadSafety.
		/// </summary>
		private void Dispose(bool disposable)
		{
			if (disposable)
			{
				DoneSQL(TZ_CI.err);
				TZ_CI.ExecuteThreadSafety((x) =>
				{
					x.SqlHelpers.Remove(this);
				});
			}
		}
		#endregion

		/// <summary>
		/// Looks up the server in the instance settings and then in serverCache. Only when neither
		/// has it does it build a new server holding just this database and set isNew. In every
		/// case the database's login, password and SSPI flag are copied onto the server and the
		/// database is linked to it. This method does not add a new server to serverCache.
		/// </summary>
		public ObbenixSQLServer GetSqlServer(DradeRen db, out bool isNew)
		{
			isNew = false;

			ObbenixSQLServer server = TZ_CI.InstanceSettings.DBSettings.GetServer(db.Instance);
			if (server == null)
			{
				server = serverCache[db.Instance];
				if (server == null)
				{
					server = new ObbenixSQLServer();
					server.Name = db.Instance;
					server.Databases.Add(db);
					isNew = true;
				}
			}

			server.Login = db.Login;
			server.Password = db.Password;
			server.SSPI = db.SSPI;

			db.Server = server;

			return server;
		}
	}
}
