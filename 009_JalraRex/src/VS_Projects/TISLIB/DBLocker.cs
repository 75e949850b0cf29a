/*
 * Tracks a lock for each database, held in a static registry keyed by database ID with case
 * ignored. Each locker records which client and command own the lock and which command was
 * blocked. GetLockerOrCreate fetches or registers a locker. Lock records the owner and creates an
 * unsignalled wait event, and UnLock resets every field and signals that event. IsLocked depends
 * only on Time, so Lock must run before a locker counts as held.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	///     Блокиратор запросов на одну БД
	///     Стоит ключ БД и команда с её номером над которой поставлена блокировка
	///     Если ключ БД = string.empty то блокировка ставится на все БД
	/// </summary>
	public class DBLocker
	{
		public static readonly object SyncRoot = new object();
		private static ConcurrentDictionary<string, DBLocker> dictLockers = new ConcurrentDictionary<string, DBLocker>(StringComparer.OrdinalIgnoreCase);
		bool _strongLock;
		AutoResetEvent _waitEvent;

		public static void Clear()
		{
			DBLocker.dictLockers.Clear();
		}

		/// <summary>
		/// Returns the registered locker if one exists. Otherwise it returns null when autoCreate
		/// is false, or else builds a new locker from TZ_CI and stores it under the key.
		/// </summary>
		public static DBLocker GetLockerOrCreate(TzNetClient TZ_CI, string dbID = null, bool autoCreate = true)
		{
			if (dbID == null)
				dbID = string.Empty;
			if (DBLocker.dictLockers.ContainsKey(dbID))
				return DBLocker.dictLockers[dbID];
			if (!autoCreate)
				return null;
			DBLocker locker = new DBLocker(TZ_CI);
			DBLocker.dictLockers[dbID] = locker;
			return locker;
		}

		public Guid CmdID { get; private set; } = Guid.Empty;

		public TzCommand Cmd { get; private set; }

		public TzCommand LockedCMD { get; private set; }

		public bool Ellapsed { get; set; }

		public DateTime Time { get; private set; } = DateTime.MinValue;

		public string User { get; private set; } = string.Empty;

		public Guid LockedCMDGuid { get; private set; } = Guid.Empty;

		public Guid LockID { get; private set; } = Guid.Empty;

		public WaitHandle WaitHandle => this._waitEvent;

		public TzNetClient TZ_CI { get; private set; }

		public bool IsLocked => this.Time != DateTime.MinValue;

		/// <summary>
		/// Fields copied from info are kept, except LockedCMD and LockedCMDGuid, which are always
		/// replaced by TZ_CI's current command. The TZ_CI property itself stays unset.
		/// </summary>
		public DBLocker(TzNetClient TZ_CI, DBLocker info = null)
		{
			if (info != null)
			{
				this.LockID = info.LockID;
				this.Cmd = info.Cmd;
				this.Time = info.Time;
				this.User = info.User;
				this.CmdID = info.CmdID;
				this.LockedCMD = info.LockedCMD;
				this.LockedCMDGuid = info.LockedCMDGuid;
				this._strongLock = info._strongLock;
			}

			this.LockedCMD = TZ_CI.Cmd;
			this.LockedCMDGuid = TZ_CI.CmdInfo.cmdID;
		}

		public void Lock(Guid lockID, TzNetClient TZ_CI, bool strongLock)
		{
			this.LockID = lockID;
			// Taking the lock clears the blocked-command fields that the constructor filled in.
			this.LockedCMD = TzCommand.None;
			this.LockedCMDGuid = Guid.Empty;
			this._strongLock = strongLock;
			this.TZ_CI = TZ_CI;
			this.Cmd = TZ_CI.Cmd;
			this.CmdID = TZ_CI.CmdInfo.cmdID;
			this.User = TZ_CI.UserName;
			this.Time = DateTime.Now;
			// A new event is created for each lock. UnLock sets it, which releases one thread
			// waiting on WaitHandle.
			this._waitEvent = new AutoResetEvent(false);
			if (TzTypesSettings.isDebugMode)
			{
				TzServer.LogMessage(null, string.Format("{0} '{1}' lock [{2}]", TZ_CI.IDString, TZ_CI.Cmd, this), 1);
			}
		}

		public void UnLock()
		{
			// Logging runs before the fields are cleared because it reads TZ_CI.
			if (TzTypesSettings.isDebugMode)
			{
				TzServer.LogMessage(null, string.Format("{0} '{1}' unlock. [{2}]", TZ_CI.IDString, TZ_CI.Cmd, this), 1);
			}
			this.TZ_CI = null;
			this.Cmd = TzCommand.None;
			this.CmdID = Guid.Empty;
			this.User = string.Empty;
			this.Time = DateTime.MinValue;
			this.LockID = Guid.Empty;
			this.LockedCMD = TzCommand.None;
			this.LockedCMDGuid = Guid.Empty;
			this.Ellapsed = false;
			this._strongLock = false;
			this._waitEvent?.Set();
		}

		public override string ToString()
		{
			return string.Format("USER: {0}; CMD: {1}; TIME: {2:HH:mm:ss.ffff}", this.User, this.Cmd, this.Time);
		}

		/// <summary>
		/// The snapshot leaves out the strong-lock flag and Ellapsed.
		/// </summary>
		public CmdLockInfo ToInfo()
		{
			return new CmdLockInfo()
			{
				cmd = this.Cmd,
				cmdID = this.CmdID,
				Time = this.Time,
				user = this.User,
				lockID = this.LockID,
				lockedCMD = this.LockedCMD,
				lockedCMDGuid = this.LockedCMDGuid
			};
		}
	}
}
