/*
 * Holds the shared static state and the start-up and tear-down steps for the SQL helper: reports,
 * client, user-client and database caches, user services, lock objects and an init-mode flag.
 * InitCache resets every shared cache under syncInitCache, decides once whether the server is in
 * init mode by creating or checking the master database, and then makes sure three system user
 * groups exist. DoneCache clears the report cache and either ends init mode or, on error, marks
 * the cache as not initialized. Each instance registers itself with its TzNetClient and reaches
 * the static caches and services through instance properties.
 */
using System;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using IxtaVik;
using JalraRex.MasterDB;
using System.Linq;

namespace JalraRex
{
    public partial class TzSQLHelper : IDisposable
	{
		#region Static
		/// <summary>
		/// Set to true on every run of InitCache that gets past the lock; set back to false only by
		/// DoneCache when it is called with an error during init mode.
		/// </summary>
		internal static bool isCacheInited { get; private set; }
		internal static ClientCache clientCache = null;
		internal static UserClientsCache userClientCache = null;

		static SqlServerCache _serverCache = new SqlServerCache();
		static LicenseDataService licDataService = new LicenseDataService();

		static UserGroupService userGroupService = null;
		static UserAccountService userService = null;

		/// <summary>
		/// Loaded reports keyed by the index passed to GetReport, compared case-insensitively,
		/// guarded by syncReportsCache and emptied by DoneCache.
		/// </summary>
		static Dictionary<string, DataSet> dictReports = new Dictionary<string, DataSet>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Loads the DataSet with ReadXml on first request and returns the same cached instance to
        /// every later caller. Loading happens inside the lock, so two threads asking for the same
        /// index cannot both call Add, which would throw on a duplicate key. If ReadXml throws,
        /// nothing is cached.
        /// </summary>
        internal static DataSet GetReport(string index)
        {
			DataSet ds = null;

            lock (syncReportsCache)
            {
				if (dictReports.ContainsKey(index))
				{
					ds = dictReports[index];
				}
				else
				{
					ds = new DataSet();
					ds.ReadXml(index, XmlReadMode.Auto);

					dictReports.Add(index, ds);
				}
			}

			return ds;
        }

		/// <summary>
		/// Reads false both when the mode is still undecided (null) and when it is false.
		/// </summary>
		internal static bool IsInitMode
		{
			get
			{
				return (_isInitMode == true);
			}
		}

		static ConcurrentDictionary<string, Dictionary<string, DictData>> dictDBUserIDs = new ConcurrentDictionary<string, Dictionary<string, DictData>>(StringComparer.OrdinalIgnoreCase);
		static ConcurrentDictionary<string, Dictionary<string, DictData>> dictDBUserGroupIDs = new ConcurrentDictionary<string, Dictionary<string, DictData>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Getter hands out a new TzFilter built from this static value instead of the static
		/// instance itself.
		/// </summary>
		static TzFilter _updUserFilter = TzTableProvider.Instance[TzTable.ObbenixUserAccount].FilterPrimary.All
			^ TzUserAccountFilter.UserID;
		public TzFilter UpdUserFilter
		{
			get
			{
				return new TzFilter(_updUserFilter);
			}
		}

		static TzFilter _updUserGroupFilter = TzTableProvider.Instance[TzTable.ObbenixUserGroup].FilterPrimary.All
			^ TzUserGroupFilter.UserGroupID;
		public TzFilter UpdUserGroupFilter
		{
			get
			{
				return new TzFilter(_updUserGroupFilter);
			}
		}

		static DateTime _syncTime = DateTime.MinValue;
		static object syncObj = new object();
		static object syncMasterChangesObj = new object();
		static object syncInitCache = new object();

		static HashSet<TzCommand> allowCommands = null;

		/// <summary>
		/// Null means InitCache has not yet decided the mode; once set it is not recomputed, and
		/// DoneCache only turns true into false.
		/// </summary>
		static bool? _isInitMode = null;
		#endregion

		#region Locks
		public static readonly object syncCache = new object();
		public static readonly object syncListClients = new object();
		public static readonly object syncDictNums = new object();
		public static readonly object syncClientDataCache = new object();
		public static readonly object syncUserClientsCache = new object();
		public static readonly object syncDBCache = new object();
		public static readonly object syncLocalizationCache = new object();
		public static readonly object syncReportsCache = new object(); 
		#endregion

		#region Static constructor
		/// <summary>
		/// The user service is created first because the group service is constructed from it.
		/// </summary>
		static TzSQLHelper()
		{
			allowCommands = new HashSet<TzCommand>();
			allowCommands.Add(TzCommand.ListDatabases);
			allowCommands.Add(TzCommand.GetClients);
			allowCommands.Add(TzCommand.SetUsedClient);
			allowCommands.Add(TzCommand.GetUsedClient);
			allowCommands.Add(TzCommand.GetAllLocalizedTexts);
			allowCommands.Add(TzCommand.InitTableCache);
			allowCommands.Add(TzCommand.CreateDB);
			allowCommands.Add(TzCommand.UpdateDB);
			allowCommands.Add(TzCommand.BrowseDatabase);
			allowCommands.Add(TzCommand.SelectData);
			allowCommands.Add(TzCommand.GetLicInfo);
			allowCommands.Add(TzCommand.GetLicText);

			userService = new UserAccountService();
			userGroupService = new UserGroupService(userService);
		}

		internal static DBCache DBCache { get; } = new DBCache();

		internal DBCache dbCache
		{
			get
			{
				return DBCache;
			}
		}

		/// <summary>
		/// Registers the helper in the client's SqlHelpers through ExecuteThreadSafety.
		/// </summary>
		public TzSQLHelper(TzNetClient TZ_CI)
		{
			if (TZ_CI == null)
			{
				throw new ArgumentNullException("TZ_CI");
			}

			this.TZ_CI = TZ_CI;
			this.TZ_CI.ExecuteThreadSafety((x) =>
			{
				x.SqlHelpers.Add(this);
			});
		}
		#endregion

		#region Properties
		Guid _id = Guid.NewGuid();
		public Guid ID
		{
			get
			{
				return _id;
			}
		}

		internal SqlServerCache serverCache
		{
			get
			{
				return _serverCache;
			}
		}

		ConcurrentDictionary<string, ObbenixSqlConnection> _obbenixConnections = new ConcurrentDictionary<string, ObbenixSqlConnection>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Returns null when no DB is set or no connection is stored for its ID; DBM is then null
		/// as well.
		/// </summary>
		public ObbenixSqlConnection ObbenixSqlConnection
		{
			get
			{
				if (DBID != null && _obbenixConnections.ContainsKey(DBID))
				{
					return _obbenixConnections[DBID];
				}

				return null;
			}
		}

		public TzNetClient TZ_CI { get; }

		public ObbenixInstance settings
		{
			get
			{
				return TZ_CI.InstanceSettings;
			}
		}

		public UserAccountService UserService
		{
			get
			{
				return userService;
			}
		}

		public UserGroupService UserGroupService
		{
			get
			{
				return userGroupService;
			}
		}

		public UserClientsCache UserClientCache
		{
			get
			{
				return userClientCache;
			}
		}

		public ClientCache ClientCache
		{
			get
			{
				return clientCache;
			}
		}

		public DradeRen DB { get; private set; }
		public string DBID
		{
			get
			{
				return DB?.ID;
			}
		}
		public TzDBManager DBM
		{
			get
			{
				return ObbenixSqlConnection?.DBM;
			}
		}

		string message = null;
		public string SqlMessage
		{
			get
			{
				return message;
			}
		}

		public bool WithMessages { get; set; } = true;

		public bool WithDBLock { get; private set; } = false;

		internal bool ignoreStrongLock { get; set; } = false;

		public List<UserGroup> UserGroups
		{
			get
			{
				lock (syncObj)
				{
					return userGroupService.GetUserGroups();
				}
			}
		}

		public List<UserAccount> UserAccounts
		{
			get
			{
				lock (syncObj)
				{
					return userService.GetUsers();
				}
			}
		}
		int lockDelay = TzTypesSettings.LockCmdWaitDelay;
		#endregion

		#region Methods		
		/// <summary>
		/// Waits up to 15 seconds for syncInitCache; on timeout it returns sec_int_conn_usermode
		/// with a message and touches no cache.
		/// </summary>
		internal TzCommandError InitCache(out string message)
		{
			message = null;
			if (!Monitor.TryEnter(syncInitCache, 15000))
			{
				message = "Init cache timeout expired";
				return TzCommandError.sec_int_conn_usermode;
			}

			TzCommandError rc = TzCommandError.ok;
			try
			{
				_syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);

				SqlConnection.ClearAllPools();
				dbCache.Clear();
				clientCache = new ClientCache();
				userClientCache = new UserClientsCache();
				DBLocker.Clear();

				dictDBUserIDs.Clear();
				dictDBUserGroupIDs.Clear();
				isCacheInited = true;

				// Only runs until the mode is decided; later calls just reset caches and check the
				// system groups.
				if (_isInitMode == null)
				{
					bool createMasterDB = !File.Exists(TzTypesSettings.MasterDBFilePath);

					// Trace: an existing master file whose check throws SqlException gives counter
					// 1, a rename to .bak and createMasterDB true, so the loop runs once more and
					// creates a new database. A second failure while creating breaks with
					// sec_var_init. If the file was missing from the start, the first failure
					// breaks at once.
					int counter = 0;
					do
					{
						message = null;
						try
						{
							if (createMasterDB)
							{
								TzServer.LogMessage(null, TZ_CI.IDString + " Create master DB '" + TzTypesSettings.MasterDBFilePath + "'", 1);
								MasterDBContextFactory.CreateDatabase();
							}

							// A nonzero result returns before _isInitMode is set, so the next call
							// repeats the master database step.
							rc = CheckLicenseData(createMasterDB);
							if (rc != 0)
							{
								return rc;
							}

							break;
						}
						catch (System.Data.SqlClient.SqlException ex)
						{
							counter++;
							TzServer.LogException(null, ex, false);
							message = ex.Message;
							rc = TzCommandError.sec_var_init;

							if (createMasterDB)
							{
								break;
							}
							else
							{
								// If the file is already gone, createMasterDB stays false and the
								// loop retries the check once more; a second failure leaves
								// counter at 2 and ends the loop.
								if (File.Exists(TzTypesSettings.MasterDBFilePath))
								{
									string fileName = TzTypesSettings.MasterDBFilePath + ".bak";
									if (File.Exists(fileName))
										TzUtils.DeleteFile(fileName, true);

									TzServer.LogMessage(null, TZ_CI.IDString + " Rename master DB to '" + fileName + "'", 1);
									File.Move(TzTypesSettings.MasterDBFilePath, fileName);
									createMasterDB = true;
								}
							}
						}
					}
					while (counter <= 1);

					if (rc != 0)
					{
						return rc;
					}

					// An existing master database with no user accounts also counts as init mode.
					if (!createMasterDB && userService.Count == 0)
					{
						createMasterDB = true;
					}

					_isInitMode = createMasterDB;
				}

				#region System UserGroups & UserAccounts
				// Each system group is created only when the lookup returns null, so existing
				// groups are left untouched. A failure returns at once and skips the groups after
				// it.
				if (userGroupService.GetUserGroup("Administrator", false, true) == null)
				{
					UserGroup ug = new UserGroup();
					ug.name = "Administrator";
					ug.description = TzLocalization.CreateText(534200, "System Account. Noneditable. Full access to database");
					ug.isSystem = true;
					SaR sar = new SaR();
					sar.SetAdminRights();
					ug.sar = sar.SarToString();
					rc = userGroupService.NewUserGroup(ug);
					if (rc != 0)
					{
						return rc;
					}
				}

				if (userGroupService.GetUserGroup("Power User", false, true) == null)
				{
					UserGroup ug = new UserGroup();
					ug.name = "Power User";
					ug.description = TzLocalization.CreateText(534201, "System Account. Limited access to database. Full access to database but deletion of data");
					ug.isSystem = true;
					SaR sar = new SaR();
					sar.SetPowerUserRights();
					ug.sar = sar.SarToString();
					rc = userGroupService.NewUserGroup(ug);
					if (rc != 0)
					{
						return rc;
					}
				}

				if (userGroupService.GetUserGroup("Guest", false, true) == null)
				{
					UserGroup ug = new UserGroup();
					ug.name = "Guest";
					ug.description = TzLocalization.CreateText(534202, "System Account. Limited access to database. User can only view data");
					ug.isSystem = true;
					SaR sar = new SaR();
					sar.SetGuestRights();
					ug.sar = sar.SarToString();
					rc = userGroupService.NewUserGroup(ug);
					if (rc != 0)
					{
						return rc;
					}
				}
				#endregion
			}
			finally
			{
				Monitor.Exit(syncInitCache);
				Thread.Sleep(1);
			}
			return rc;
		}

		/// <summary>
		/// Always clears the report cache. In init mode, an error marks the cache as not
		/// initialized and success ends init mode; outside init mode nothing else changes.
		/// </summary>
		internal void DoneCache(bool withError)
		{
            lock (syncReportsCache)
            {
				dictReports.Clear();
			}

			lock (syncInitCache)
			{
				if (IsInitMode)
				{
					if (withError)
					{
						isCacheInited = false;
					}
					else
					{
						_isInitMode = false;
					}
				}
			}
		}

		/// <summary>
		/// Requires the Administrator group to exist, as InitCache ensures; the user copies that
		/// group's rights string. The password hash is built from the lowercased login plus a
		/// pattern that depends on IsHostingEnvironment, salted with a freshly generated salt.
		/// </summary>
		internal TzCommandError CreateTopUser()
		{
			UserGroup ug = userGroupService.GetUserGroup("Administrator", false, true);
			UserAccount ua = new UserAccount();
			ua.login = "TopUser";
			ua.name = "TopUser";
			ua.userGroupName = ug.name;
			ua.salt = TzUtils.generateSalt();
			string passPattern = TzTypesSettings.IsHostingEnvironment ? "TopUser" : string.Empty;
			ua.passHash = TzUtils.getHashSHA256(ua.login.ToLower() + passPattern, ua.salt);
			ua.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
			ua.sar = ug.sar;
			ua.isAutoAssign = true;
			ua.isWebUser = TzTypesSettings.IsHostingEnvironment;
			ua.currLocLanguageFID = TzTypesSettings.ProductLanguageFID;
			var rc = userService.NewUser(ua, true);
			return rc;
		}

		/// <summary>
		/// Only active users flagged isAutoAssign are used; with none it returns ok without
		/// creating anything. Otherwise it creates their groups and users in dbID, then, if clients
		/// are given, builds one row per user per client (2 users and 3 clients give 6 rows) and
		/// passes them to bllSetUsedClient.
		/// </summary>
		internal TzCommandError AssignClients(string dbID, List<Guid> clientGuids)
		{
			TzCommandError rc = TzCommandError.ok;
			List<UserAccount> users = UserAccounts.Where(u => u.isAutoAssign && !u.isInactive).ToList();
			if (users.Count == 0)
			{
				return rc;
			}

			List<string> logins = users.Select((u) =>
			{
				return u.login;
			}).ToList();
			rc = CreateGroupsAndUsers(dbID, logins);
			if (rc != TzCommandError.ok)
			{
				return rc;
			}

			if (clientGuids.Count > 0)
			{
				using (DataSet usedClientDS = new DataSet())
				{
					DataTable usedClientData = usedClientDS.Tables.Add("UserClient");
					usedClientData.Columns.Add("userLogin", typeof(string));
					usedClientData.Columns.Add("userGroupName", typeof(string));
					usedClientData.Columns.Add("clientGUID", typeof(Guid));

					foreach (UserAccount ua in users)
					{
						foreach (Guid gGuid in clientGuids)
						{
							usedClientData.Rows.Add(ua.login, ua.userGroupName, gGuid);
						}
					}

					rc = TZ_CI.bllSetUsedClient(usedClientDS, null);
					if (rc != TzCommandError.ok)
					{
						return rc;
					}
				}
			}

			return rc;
		}

		/// <summary>
		/// Removes every user and group tied to dbID, then the user-client and client cache rows
		/// whose database ID equals dbID ignoring case. The logins out-list holds each deleted
		/// login once.
		/// </summary>
		internal void CleanCache(string dbID, out List<string> logins)
		{
			logins = new List<string>();

			foreach (UserAccount dbUser in GetDBUsersByDBID(dbID))
			{
				DeleteUser(dbUser.login, dbID);
				if (!logins.Contains(dbUser.login))
				{
					logins.Add(dbUser.login);
				}
			}

			foreach (UserGroup dbUserGroup in GetDBUserGroupsByDBID(dbID))
			{
				DeleteUserGroup(dbUserGroup.name, dbID);
			}

			// Rows are collected with ToList before Delete, so the cache is not changed while it
			// is being enumerated.
			var rows = UserClientCache.Where(uc => dbID.EqualNoCase(uc[TzUserClientFrnFilter.DBID].StringTrimValue)).ToList();
			UserClientCache.Delete(rows);

			rows = ClientCache.Where(c => dbID.EqualNoCase(c[TzClientFrnFilter.DatabaseID].StringTrimValue)).ToList();
			ClientCache.Delete(rows);
		}
		#endregion
	}
}
