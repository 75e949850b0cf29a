/*
 * Keeps a thread-safe map of DradeRen entries keyed by ID, with case ignored, where a null ID is
 * stored and looked up as the empty string. DictData holds a database key and a sync time that
 * starts at the smallest value a SQL Server datetime can store.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	///     Кэш БД доступных для этого инициализатора
	/// </summary>
	class DBCache
	{
		ConcurrentDictionary<string, DradeRen> dbCache = new ConcurrentDictionary<string, DradeRen>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Returns a new list copied from the current values, so callers can iterate it while the
		/// cache changes.
		/// </summary>
		public List<DradeRen> Databases => this.dbCache.Values.ToList();

		public List<DradeRen> GetDatabasesByInstance(string instance)
		{
			return this.Databases.Where(db => db.Instance.EqualNoCase(instance)).ToList();
		}

		internal DradeRen this[string dbID]
		{
			get
			{
				if (dbID == null)
					dbID = string.Empty;
				DradeRen val;
				this.dbCache.TryGetValue(dbID, out val);
				return val;
			}
		}

		internal bool Contains(string dbID)
		{
			if (dbID == null)
				dbID = string.Empty;
			return this.dbCache.ContainsKey(dbID);
		}

		internal void Clear()
		{
			// Clear takes the shared lock TzSQLHelper.syncDBCache; the other members of this class
			// do not take it.
			lock (TzSQLHelper.syncDBCache)
				this.dbCache.Clear();
		}

		internal void Add(DradeRen db)
		{
			string key = db.ID;
			if (key == null)
				key = string.Empty;
			// An existing key is overwritten, so adding the same ID twice keeps the latest entry.
			if (this[key] != null)
			{
				this.dbCache[key] = db;
				return;
			}
			this.dbCache.TryAdd(key, db);
		}

		internal void Remove(string dbID)
		{
			if (dbID == null)
				dbID = string.Empty;
			DradeRen tmp;
			this.dbCache.TryRemove(dbID, out tmp);
		}
	}

	/// <summary>
	///     Содержит ключи синхронизации и мастерства справочника
	/// </summary>
	public class DictData
	{
		public int ID;
		public string dbID;
		/// <summary>
		///     Время последней синхронизации справочника
		/// </summary>
		public DateTime syncTime;

		public DictData()
		{
			this.dbID = string.Empty;
			this.syncTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
		}
	}
}
