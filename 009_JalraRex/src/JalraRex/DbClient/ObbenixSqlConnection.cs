/*
 * Opens and closes one SQL Server connection for a command client, optionally guarded by a shared
 * database lock and a transaction. Init first waits for and takes the lock when lockDelay is
 * positive. It then opens the connection, starts a ReadUncommitted transaction if requested, and
 * creates the database manager bound to this object. Done is the matching teardown: it commits on
 * a zero error code or rolls back otherwise, then closes the connection, and always releases the
 * lock in its finally. The lock actually taken is kept in _dbLocker so every failure path after
 * locking can release it through DBUnlock.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using IxtaVik;

namespace JalraRex
{
	public class ObbenixSqlConnection : IObbenixSqlConnection
	{
		#region Fields

		private readonly TzSQLHelper _sqlHelper;
		/// <summary>
		/// Set only when DBLock takes the lock itself; DBUnlock releases it and clears it.
		/// </summary>
		private DBLocker _dbLocker;
		private readonly string _appName;
		private readonly string _transactionName;
		private bool _withTransaction = true;
		private bool _licenseCheck = true;
		// nur lesende Verbindung (InitSQL readOnly, CheckDatabase auf master): ApplicationIntent=ReadOnly
		private readonly bool _readOnly;

		#endregion

		#region Properties

		public bool ClearPool { get; set; }
		public bool WithLock { get; }
		private TzNetClient TZ_CI => _sqlHelper.TZ_CI;

		public SqlConnection SqlConnection { get; private set; }
		public SqlTransaction SqlTransaction { get; private set; }

		public DradeRen DB { get; private set; }
		public string DBID => DB?.ID;

		public TzDBManager DBM { get; private set; }

		#endregion

		#region Constructor

		public ObbenixSqlConnection(TzSQLHelper sqlHelper, string appName, DradeRen db, bool clearPool, bool withTransaction, bool withLock, bool licenseCheck, bool readOnly = false)
		{
			_readOnly = readOnly;
			_sqlHelper = sqlHelper;
			_appName = appName;
			DB = db;

			ClearPool = clearPool;
			WithLock = withLock;

			_withTransaction = withTransaction;
			_licenseCheck = licenseCheck;

			// The client's ID string names the transaction, and the same name is used when
			// beginning and rolling it back.
			_transactionName = TZ_CI.IDString;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The new connection is returned but not stored; Init assigns it. On failure the message
		/// carries the exception text, the connection is disposed, the lock is released and null is
		/// returned.
		/// </summary>
		public SqlConnection OpenConnection(out string message)
		{
			message = null;
			SqlConnection sqlConnection = BuildSqlConnection();
			try
			{
				sqlConnection.Open();
				return sqlConnection;
			}
			catch (Exception ex)
			{
				message = ex.Message;
				TzServer.LogMessage(null, message: $"{TZ_CI.IDString} Connect failed for command '{TZ_CI.Cmd}' message: '{message}'");
				TzServer.LogException(null, ex, false);
				sqlConnection?.Dispose();
				DBUnlock();
				return null;
			}
		}

		/// <summary>
		/// True when there is no connection. A connection that is not open is reopened, and false
		/// is returned only when reopening throws.
		/// </summary>
		public bool CheckConnection()
		{
			if (SqlConnection == null)
			{
				return true;
			}

			try
			{
				if (SqlConnection.State != ConnectionState.Open)
				{
					SqlConnection.Open();
				}
			}
			catch (Exception ex)
			{
				TzServer.LogException(nameof(CheckConnection), ex, false);
				return false;
			}
			return true;
		}

		public bool CloseConnection()
		{
			if (SqlConnection == null)
			{
				return true;
			}

			try
			{
				if (SqlConnection.State != ConnectionState.Closed)
				{
					SqlConnection.Close();
				}

				// Empties the pool for this connection string, so pooled connections are not
				// reused. Done sets this flag after an abort.
				if (ClearPool)
				{
					SqlConnection.ClearPool(SqlConnection);
				}

				SqlConnection.Dispose();
				SqlConnection = null;
			}
			catch (Exception ex)
			{
				TzServer.LogException(nameof(CloseConnection), ex, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Needs SqlConnection to be set and open. Errors are logged and give null instead of an
		/// exception, and Init treats null as failure.
		/// </summary>
		public SqlTransaction BeginTransaction()
		{
			SqlTransaction sqlTransaction = null;
			try
			{
				sqlTransaction = SqlConnection.BeginTransaction(IsolationLevel.ReadUncommitted, _transactionName);
			}
			catch (Exception ex)
			{
				TzServer.LogException(nameof(BeginTransaction), ex, false);
			}
			return sqlTransaction;
		}

		public bool RollbackTransaction(TzCommandError err)
		{
			if (SqlTransaction == null)
			{
				return true;
			}

			try
			{
				// When the session was closed while aborting the command, the rollback call is
				// skipped and the transaction is only disposed.
				if (err != TzCommandError.GWError_ClosedSessionAbortingCommand)
				{
					SqlTransaction.Rollback(_transactionName);
				}

				SqlTransaction.Dispose();
				SqlTransaction = null;
			}
			catch (Exception ex)
			{
				TzServer.LogException(nameof(RollbackTransaction), ex, false);
				return false;
			}
			return true;
		}

		public bool CommitTransaction()
		{
			if (SqlTransaction == null)
			{
				return true;
			}

			try
			{
				SqlTransaction.Commit();
				SqlTransaction.Dispose();
				SqlTransaction = null;
			}
			catch (Exception ex)
			{
				TzServer.LogException(nameof(CommitTransaction), ex, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A lockDelay of zero or less skips locking. Otherwise each pass widens the wait passed to
		/// DBLock: with lockDelay 5 it waits up to 5, then 10, then 15 seconds from the locker's
		/// time. The loop ends when the lock is taken, on deadlock, or when the session closes.
		/// </summary>
		public TzCommandError Init(int lockDelay, out string message)
		{
			CmdLockInfo lockInfo = null;
			bool isQueryProgressInfo = false;

			message = null;
			if (lockDelay > 0)
			{
				int lockDelayEllapsed = 0;
				try
				{
					while (true)
					{
						lockDelayEllapsed += lockDelay;
						if (DBLock(lockDelayEllapsed, out DBLocker dBLocker, out bool isDeadlock))
						{
							break;
						}

						if (isDeadlock)
						{
							TzServer.LogMessage(null, message: $"{TZ_CI.IDString} Deadlock for command '{TZ_CI.Cmd}'. [{dBLocker}]");
							return TzCommandError.DBError_CouldNotLockCommand;
						}

						TzServer.LogMessage(null, message: $"{TZ_CI.IDString} The command '{TZ_CI.Cmd}' is locked. [{dBLocker}]");
						if (dBLocker != null)
						{
							lockInfo = new DBLocker(TZ_CI, dBLocker).ToInfo();
						}

						if (!TZ_CI.IsRunning || TZ_CI.IsAborted)
						{
							return TzCommandError.GWError_ClosedSessionAbortedCommand;
						}

						if (TzTypesSettings.isDebugMode)
						{
							TZ_CI.SendMessage($"The command '{TZ_CI.Cmd}' is locked. [{lockInfo.ToString("; ")}]");
						}

						// Progress and DB-operation commands do not wait. They report the lock
						// table and return CommandLocked at once.
						if (TZ_CI.Cmd == TzCommand.GetProgressInfo || TZ_CI.Cmd == TzCommand.DBOperation)
						{
							if (lockInfo != null)
							{
								TZ_CI.AddOutTable(lockInfo.ToTable());
							}
							return TzCommandError.DBError_CommandLocked;
						}

						// Other non-internal commands send the lock table to the client on each
						// retry. isQueryProgressInfo records this so the finally block can send a
						// closing message.
						if (lockInfo != null)
						{
							if (!TZ_CI.IsInternal)
							{
								using (TzQuery query = new TzQuery(TzCommand.QueryProgressInfo))
								{
									query.QueryType = TzQueryType.Define;
									query.DS.Tables.Add(lockInfo.ToTable());
									query.Result = TzCommandError.NoError;
									isQueryProgressInfo = TZ_CI.SendQuery(query);
								}
							}
						}
					}
				}
				finally
				{
					// Runs on every exit from the wait loop, including a taken lock, whenever a
					// progress message was sent earlier.
					if (isQueryProgressInfo && TZ_CI.IsRunning)
					{
						using (TzQuery query = new TzQuery(TzCommand.QueryProgressInfo))
						{
							query.QueryType = TzQueryType.Define;
							query.DS.Tables.Add(lockInfo.ToTable());
							query.Result = TzCommandError.GWError_ClosedSessionAbortedCommand;
							TZ_CI.SendQuery(query);
						}
					}
				}
			}

			SqlConnection sqlConnection = OpenConnection(out message);
			if (sqlConnection == null)
			{
				// OpenConnection has already unlocked, so this call finds _dbLocker null and does
				// nothing.
				DBUnlock();
				return TzCommandError.DBError_CouldNotOpenConnection;
			}

			SqlConnection = sqlConnection;
			if (_withTransaction)
			{
				SqlTransaction sqlTransaction = BeginTransaction();
				if (sqlTransaction == null)
				{
					DBUnlock();
					return TzCommandError.DBError_CouldNotBeginTransaction;
				}
				SqlTransaction = sqlTransaction;
			}

			// Created only after the connection and any transaction exist, because it is bound to
			// this object.
			DBM = new TzDBManager(TZ_CI, false, this);
			if (!_licenseCheck)
			{
				DBM.CheckLicense = false;
				DBM.AutoResetCheckLicense = false;
			}

			return TzCommandError.NoError;
		}

		/// <summary>
		/// Error codes are cast to ushort, and zero means success. The connection is checked, then
		/// committed or rolled back, then closed. A later failure overwrites err only while it is
		/// still zero, except a failed commit. An exception returns UnknownError, and the lock is
		/// released in every case.
		/// </summary>
		public TzCommandError Done(TzCommandError err, bool clearPool = false)
		{
			try
			{
				// An aborted client or the clearPool argument makes CloseConnection clear the
				// pool.
				if (TZ_CI.IsAborted || clearPool)
				{
					ClearPool = true;
				}

				if (SqlConnection != null)
				{
					if (!CheckConnection() && (ushort)err == 0)
					{
						err = TzCommandError.DBError_SqlExceotion;
					}

					if (SqlTransaction != null)
					{
						if ((ushort)err != 0)
						{
							if (!RollbackTransaction(err) && (ushort)err == 0)
							{
								err = TzCommandError.DBError_RollbackTransaction;
							}
						}
						else if (!CommitTransaction())
						{
							err = TzCommandError.DBError_CommitTransaction;
						}
						SqlTransaction = null;
					}

					if (!CloseConnection() && (ushort)err == 0)
					{
						err = TzCommandError.DBError_CloseConnection;
					}
					SqlConnection = null;
				}
			}
			catch (Exception)
			{
				return TzCommandError.UnknownError;
			}
			finally
			{
				DBUnlock();
			}
			return err;
		}

		/// <summary>
		/// Uses SSPI or login and password as set on DB. Pool and retry values come from the server
		/// settings, and MARS is always on. ReadOnly intent is added only for read-only
		/// connections.
		/// </summary>
		private SqlConnection BuildSqlConnection()
		{
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder
			{
				ApplicationName = _appName ?? "OBBENIX Server",
				DataSource = DB.Instance,
				InitialCatalog = DB.Database
			};
			if (DB.SSPI)
			{
				sqlConnectionStringBuilder.IntegratedSecurity = true;
			}
			else
			{
				sqlConnectionStringBuilder.UserID = DB.Login;
				sqlConnectionStringBuilder.Password = DB.Password;
			}

			sqlConnectionStringBuilder.MaxPoolSize = TZ_CI.Server.Settings.SqlMaxPoolSize;
			sqlConnectionStringBuilder.ConnectRetryCount = TZ_CI.Server.Settings.SqlConnectRetryCount;
			sqlConnectionStringBuilder.ConnectRetryInterval = TZ_CI.Server.Settings.SqlConnectRetryInterval;
			sqlConnectionStringBuilder.Pooling = TZ_CI.Server.Settings.SqlPooling;
			sqlConnectionStringBuilder.MultipleActiveResultSets = true;
			if (_readOnly)
			{
				sqlConnectionStringBuilder.ApplicationIntent = ApplicationIntent.ReadOnly;
			}

			return new SqlConnection(sqlConnectionStringBuilder.ToString());
		}

		/// <summary>
		/// Returns true when the lock is taken or not needed. Returns false on abort, on timeout
		/// (Ellapsed is set) or on deadlock.
		/// </summary>
		private bool DBLock(int waitLockDelay, out DBLocker dbLocker, out bool isDeadlock)
		{
			isDeadlock = false;
			// An empty DB ID marks a newly created database. After locking, processing SQL
			// commands on other clients are aborted.
			bool isNewlyCreated = string.IsNullOrEmpty(DB.ID);
			dbLocker = null;
			while (true)
			{
				if (!TZ_CI.IsRunning || TZ_CI.IsAborted)
				{
					return false;
				}

				// A previous pass found a held locker. The handle is polled every 100 ms, checking
				// for abort and for timeout measured from dbLocker.Time. With waitLockDelay 10 and
				// a lock taken 12 seconds ago, Ellapsed is set and false is returned.
				if (dbLocker?.WaitHandle != null)
				{
					while (!dbLocker.WaitHandle.WaitOne(100))
					{
						if (!TZ_CI.IsRunning || TZ_CI.IsAborted)
						{
							return false;
						}

						if (waitLockDelay > 0)
						{
							if (DateTime.Now.Subtract(dbLocker.Time).TotalSeconds >= waitLockDelay)
							{
								dbLocker.Ellapsed = true;
								return false;
							}
						}
					}
				}

				// If the monitor is not entered within 100 ms, the outer loop repeats and checks
				// for abort again.
				if (System.Threading.Monitor.TryEnter(DBLocker.SyncRoot, 100))
				{
					try
					{
						DBLocker parentLocker = DBLocker.GetLockerOrCreate(TZ_CI);
						if (parentLocker != null && parentLocker.IsLocked)
						{
							dbLocker = parentLocker;
							// The parent lock is accepted when this helper holds it, or when the
							// helper ignores strong locks. _dbLocker stays unset, so DBUnlock will
							// not release it.
							if (parentLocker.LockID == _sqlHelper.ID || _sqlHelper.ignoreStrongLock)
							{
								return true;
							}
						}
						else
						{
							dbLocker = DBLocker.GetLockerOrCreate(TZ_CI, DB.ID, true);
						}

						// Connections without WithLock only locate the locker and never lock.
						if (!WithLock)
						{
							return true;
						}

						if (dbLocker.IsLocked)
						{
							// Re-entrant: a lock held by this same client is accepted.
							if (TZ_CI == dbLocker.TZ_CI)
							{
								return true;
							}

							// Deadlock test between the holding client and this one. Both must
							// have more than one locking connection. Each must have an unopened
							// connection, whose SqlConnection is null, waiting on a DB ID that the
							// other client holds with an opened connection.
							ObbenixSqlConnection[] activeSqlconnections0 = dbLocker.TZ_CI.ExecuteThreadSafety(x => x.SqlHelpers.SelectMany(i => i.GetObbenixConnections()).Where(i => i.WithLock).ToArray());
							ObbenixSqlConnection[] activeSqlconnections = TZ_CI.ExecuteThreadSafety(x => x.SqlHelpers.SelectMany(i => i.GetObbenixConnections()).Where(i => i.WithLock).ToArray());
							if (activeSqlconnections0.Length > 1 && activeSqlconnections.Length > 1)
							{
								string id0 = activeSqlconnections0.Where(i => i.SqlConnection == null).Select(i => i.DB.ID).FirstOrDefault();
								string id = activeSqlconnections.Where(i => i.SqlConnection == null).Select(i => i.DB.ID).FirstOrDefault();
								if (id0 != null && id != null)
								{
									string[] unlockedIDs = activeSqlconnections0.Where(i => i.SqlConnection != null).Select(i => i.DB.ID).ToArray();
									string[] unlockedIDs0 = activeSqlconnections.Where(i => i.SqlConnection != null).Select(i => i.DB.ID).ToArray();
									if (unlockedIDs.Contains(id) && unlockedIDs0.Contains(id0))
									{
										isDeadlock = true;
										return false;
									}
								}
							}
							// No deadlock, so the loop repeats and waits on the holder's handle.
							continue;
						}
						// Stored so that DBUnlock, called from Done or from a failed open,
						// releases exactly this lock.
						dbLocker.Lock(_sqlHelper.ID, TZ_CI, isNewlyCreated);
						_dbLocker = dbLocker;
					}
					finally
					{
						System.Threading.Monitor.Exit(DBLocker.SyncRoot);
					}
					break;
				}
			}

			if (isNewlyCreated)
			{
				foreach (INetClient tz_ci in TZ_CI.Server.GetAllClients())
				{
					TzCommandAttribute commandAttribute = TzAttributProvider.GetCommandAttribute(tz_ci.Cmd);
					if (tz_ci != TZ_CI)
					{
						if (tz_ci.IsProcessing && commandAttribute.IsSqlConnection)
						{
							TzServer.LogMessage(null, message: $"{TZ_CI.IDString} => {tz_ci.IDString} '{tz_ci.Cmd}' Abort");
							tz_ci.Abort();
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Idempotent: it does nothing after the first release or when no lock was taken.
		/// </summary>
		private void DBUnlock()
		{
			if (_dbLocker != null)
			{
				_dbLocker.UnLock();
				_dbLocker = null;
			}
		}

		#endregion
	}
}
