/*
 * Keeps an in-memory register of client rows drawn from one or more databases, plus a per-client
 * store of fiscal-year and VAT-period rows keyed by client GUID. ClientCache guards its client
 * list with the shared TzSQLHelper.syncListClients lock and creates a ClientDataCache for a GUID
 * on first request through GetData. ClientDataCache guards its two lists with
 * TzSQLHelper.syncClientDataCache. Where both are held, the list lock is taken first, as in
 * FiscalYears and VATPeriods. A client is rejected when its GUID is empty or its trimmed name or
 * GUID is already present.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	#region ClientCache
	public class ClientCache : IEnumerable, IEnumerable<TzDataRow>
	{
		/// <summary>
		/// Holds the client rows themselves; every read and write of it takes
		/// TzSQLHelper.syncListClients.
		/// </summary>
		readonly List<TzDataRow> _listClients = new List<TzDataRow>();
		/// <summary>
		/// Per-client fiscal-year and VAT-period data, keyed by client GUID; filled lazily by
		/// GetData and cleared per GUID by Delete.
		/// </summary>
		readonly ConcurrentDictionary<Guid, ClientDataCache> dictClientData = new ConcurrentDictionary<Guid, ClientDataCache>();

		/// <summary>
		/// Each call builds a new list of TzDataRow objects made from the stored rows, sorted by
		/// trimmed client name, so callers can hold it without the lock.
		/// </summary>
		public IReadOnlyList<TzDataRow> Clients
		{
			get
			{
				lock (TzSQLHelper.syncListClients)
				{
					var result = new List<TzDataRow>(this._listClients.Count);
					foreach (var item in this._listClients)
						result.Add(new TzDataRow(item, false));
					result.Sort((x, y) => x[TzClientFilter.Client].StringTrimValue.CompareTo(y[TzClientFilter.Client].StringTrimValue));
					return result;
				}
			}
		}


		/// <summary>
		/// Concatenates the fiscal years of all listed clients in list order; GetData creates an
		/// empty data cache for any client that had none yet.
		/// </summary>
		public IReadOnlyList<TzDataRow> FiscalYears
		{
			get
			{
				lock (TzSQLHelper.syncListClients)
				{
					List<TzDataRow> listFiscalYears = new List<TzDataRow>();
					foreach (TzDataRow item in this._listClients)
					{
						Guid clientGUID = item[TzClientFilter.ClientGUID].GuidValue;
						ClientDataCache cache = this.GetData(clientGUID);
						listFiscalYears.AddRange(cache.FiscalYears);
					}
					return listFiscalYears;
				}
			}
		}

		/// <summary>
		/// Same walk as FiscalYears, collecting VAT periods, with the same list-then-data lock
		/// order.
		/// </summary>
		public IReadOnlyList<TzDataRow> VATPeriods
		{
			get
			{
				lock (TzSQLHelper.syncListClients)
				{
					List<TzDataRow> listVATPeriods = new List<TzDataRow>();
					foreach (TzDataRow item in this._listClients)
					{
						Guid clientGUID = item[TzClientFilter.ClientGUID].GuidValue;
						ClientDataCache cache = this.GetData(clientGUID);
						listVATPeriods.AddRange(cache.VATPeriods);
					}
					return listVATPeriods;
				}
			}
		}

		public TzDataRow this[Guid index]
		{
			get
			{
				// Guid.Empty never matches a client, so it short-circuits to null without locking;
				// otherwise the first row with that GUID, or null.
				if (index == Guid.Empty)
					return null;
				lock (TzSQLHelper.syncListClients)
					return this._listClients.Find(x => x[TzClientFilter.ClientGUID].GuidValue == index);
			}
		}

		/// <summary>
		/// Returns the data cache for a GUID, creating an empty one if missing, so it never returns
		/// null, even for GUIDs with no client row.
		/// </summary>
		public ClientDataCache GetData(Guid clientGUID)
		{
			if (this.dictClientData.ContainsKey(clientGUID))
				return this.dictClientData[clientGUID];

			ClientDataCache cache = new ClientDataCache();
			// If another thread inserted between the check and this call, the update delegate
			// stores the existing value and also assigns it to cache, so the caller gets the
			// instance that is in the dictionary.
			this.dictClientData.AddOrUpdate(clientGUID, cache, (key, oldValue) => cache = this.dictClientData[clientGUID]);
			return cache;
		}

		public TzDataRow FindClient(Guid clientGUID)
		{
			if (clientGUID == Guid.Empty)
				return null;
			return this[clientGUID];
		}

		/// <summary>
		/// Returns false, after CanAddClient has logged the reason, instead of throwing; the passed
		/// row object is stored as is.
		/// </summary>
		public bool Add(TzDataRow dr_Client)
		{
			lock (TzSQLHelper.syncListClients)
			{
				string msg;
				if (!this.CanAddClient(dr_Client, out msg))
					return false;
				this._listClients.Add(dr_Client);
			}
			return true;
		}

		/// <summary>
		/// Groups the table rows by client GUID, then hands each group to the data cache of every
		/// listed client whose trimmed DBKEY equals dbID, ignoring case; rows for other GUIDs are
		/// ignored.
		/// </summary>
		public void AddFiscalYears(string dbID, TzDataTable dt)
		{
			Dictionary<Guid, List<TzDataRow>> dict = new Dictionary<Guid, List<TzDataRow>>();
			foreach (TzDataRow dr in dt.Rows)
			{
				Guid clientGUID = dr[TzFiscalYearFrnFilter.ClientGUID].GuidValue;
				List<TzDataRow> list = null;
				if (dict.ContainsKey(clientGUID))
				{
					list = dict[clientGUID];
				}
				else
				{
					list = new List<TzDataRow>();
					dict.Add(clientGUID, list);
				}
				list.Add(dr);
			}
			// The matching GUIDs are copied to an array under the lock so the per-client work
			// below runs without holding the list lock.
			Guid[] clientsGUID = null;
			lock (TzSQLHelper.syncListClients)
				clientsGUID = this._listClients
					.Where(item => item[TzClientFrnFilter.DBKEY].StringTrimValue.EqualNoCase(dbID)).Select(item => item[TzClientFilter.ClientGUID].GuidValue).ToArray();
			foreach (Guid clientGUID in clientsGUID)
			{
				ClientDataCache cache = this.GetData(clientGUID);
				// Every client of that database must have at least one row; clients handled before
				// the throw keep the rows already added.
				if (!dict.ContainsKey(clientGUID))
					throw new Exception("ClientCache.AddFiscalYears: FiscalYears not exists for client: " + clientGUID);
				cache.AddFiscalYears(dict[clientGUID]);
			}
		}

		/// <summary>
		/// Same grouping and distribution as AddFiscalYears, for VAT period rows; each client's
		/// periods then get their end dates recalculated.
		/// </summary>
		public void AddVATPeriods(string dbID, TzDataTable dt)
		{
			Dictionary<Guid, List<TzDataRow>> dict = new Dictionary<Guid, List<TzDataRow>>();
			foreach (TzDataRow dr in dt.Rows)
			{
				Guid clientGUID = dr[TzVATPeriodFrnFilter.ClientGUID].GuidValue;
				List<TzDataRow> list = null;
				if (dict.ContainsKey(clientGUID))
				{
					list = dict[clientGUID];
				}
				else
				{
					list = new List<TzDataRow>();
					dict.Add(clientGUID, list);
				}
				list.Add(dr);
			}
			Guid[] clientsGUID = null;
			lock (TzSQLHelper.syncListClients)
				clientsGUID = this._listClients
					.Where(item => item[TzClientFrnFilter.DBKEY].StringTrimValue.EqualNoCase(dbID)).Select(item => item[TzClientFilter.ClientGUID].GuidValue).ToArray();
			foreach (Guid clientGUID in clientsGUID)
			{

				ClientDataCache cache = this.GetData(clientGUID);
				if (!dict.ContainsKey(clientGUID))
					throw new Exception("ClientCache.AddVATPeriods: VATPeriods not exists for client: " + clientGUID);
				cache.AddVATPeriods(dict[clientGUID]);
			}
		}

		/// <summary>
		/// Adds an unknown client, or updates a known one in place through Import; the delete flag
		/// is only checked once the client is found.
		/// </summary>
		void Refresh(TzDataRow dr_Client, bool delete = false)
		{
			lock (TzSQLHelper.syncListClients)
			{
				Guid guid = dr_Client[TzClientFilter.ClientGUID].GuidValue;
				var existsClient = this[guid];
				if (existsClient == null)
				{
					string msg;
					if (!this.CanAddClient(dr_Client, out msg))
						throw new Exception(msg);
					this._listClients.Add(new TzDataRow(dr_Client, false));
					return;
				}
				if (delete) { Delete(guid); return; }

				string existsClientName = existsClient[TzClientFilter.Client].StringTrimValue;
				string newClientName = dr_Client[TzClientFilter.Client].StringTrimValue;
				// A rename is refused when another client already has the new name, e.g. renaming
				// "A" to "B" while "B" exists logs and throws.
				if (existsClientName != newClientName)
				{
					var dictByName = this._listClients.ToDictionary(i => i[TzClientFilter.Client].StringTrimValue, i => i[TzClientFrnFilter.DBKEY].StringTrimValue);
					if (dictByName.ContainsKey(newClientName))
					{
						string msg = "Database '" + dr_Client[TzClientFrnFilter.DBKEY].StringTrimValue + "' and database '" +
									 existsClient[TzClientFrnFilter.DBKEY].StringTrimValue +
									 "' contains the same client '" + newClientName + "'";
						TzServer.LogMessage("ClientCache.Refresh", msg, 1);
						throw new Exception(msg);
					}
				}
				existsClient.Import(dr_Client);
			}
		}

		/// <summary>
		/// Client data is rebuilt only when both tables are supplied; with either one null, only
		/// the client row is refreshed.
		/// </summary>
		public void Reset(TzDataRow drClient, TzDataTable dtFiscalYear = null, TzDataTable dtVatPeriods = null)
		{
			this.Refresh(drClient, false);
			if (dtFiscalYear != null && dtVatPeriods != null)
				this.GetData(drClient[TzClientFilter.ClientGUID].GuidValue).ResetCache(dtFiscalYear, dtVatPeriods);
		}

		/// <summary>
		/// Removes every row carrying the GUID, then drops its data cache; the cache removal is
		/// outside the list lock.
		/// </summary>
		public void Delete(Guid clientGUID)
		{
			lock (TzSQLHelper.syncListClients)
			{
				var foundClients = this._listClients.FindAll(x => x[TzClientFilter.ClientGUID].GuidValue == clientGUID);
				while (foundClients.Count > 0)
				{
					var client = foundClients[0];
					foundClients.RemoveAt(0);
					this._listClients.Remove(client);
				}
			}
			ClientDataCache cache = null;
			this.dictClientData.TryRemove(clientGUID, out cache);
		}

		/// <summary>
		/// GUIDs are collected first and the lock held across all deletes; the inner Delete locks
		/// again, which Monitor allows on the same thread.
		/// </summary>
		internal void Delete(List<TzDataRow> clients)
		{
			if (clients.Count == 0) return;
			List<Guid> guids = clients.Select(c => c[TzClientFilter.ClientGUID].GuidValue).ToList();
			lock (TzSQLHelper.syncListClients)
				foreach (Guid guid in guids)
					this.Delete(guid);
		}

		/// <summary>
		/// Both enumerators iterate a snapshot copied under the lock, so enumerating needs no lock
		/// and later changes to the cache do not affect it.
		/// </summary>
		IEnumerator<TzDataRow> IEnumerable<TzDataRow>.GetEnumerator()
		{
			lock (TzSQLHelper.syncListClients)
				return new List<TzDataRow>(this._listClients).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			lock (TzSQLHelper.syncListClients)
				return new List<TzDataRow>(this._listClients).GetEnumerator();
		}

        /// <summary>
        /// Разбивка имени клиента на имя и номер
        /// Если в имени найдено # и далее за ним что то число то отрезаем это чило как номер клиента.
        /// Иначе - возвращаем имя без изменения и номер = 1
        /// </summary>
        /// <param name="clientName">Имя клиента которое надо рараделить</param>
        /// <param name="num">Вернет номер, если найдет, иначе = 1</param>
        /// <returns>Вернет код клиента без индекса</returns>
        internal string GetClientNum(string clientName, out int num)
        {
            // Examples: "Acme#3" gives "Acme" and 3; "Acme#0" or "Acme#x" stays unchanged with 1,
            // because only a positive integer after the last '#' counts.
            num = 1;
            int index = clientName.LastIndexOf('#');
            int no = 0;
            if (index >= 0 && int.TryParse(clientName.Substring(index + 1), out no) && no > 0)
            {
                num = no;
                clientName = clientName.Substring(0, index);
            }

            return clientName;
        }

		/// <summary>
		/// Splits every current client name into base and number, groups the numbers by base name
		/// ignoring case, then asks that group whether the requested number is taken.
		/// </summary>
		internal string CheckName(string clientName, bool add = true)
		{
			lock (TzSQLHelper.syncListClients)
			{
				int no;
				// Rebuilt from the current list on every call, so entries added here last only for
				// this call.
				Dictionary<string, TzNumberArray> dict = new Dictionary<string, TzNumberArray>(StringComparer.OrdinalIgnoreCase);
				foreach (string cName in this._listClients.Select(c => c[TzClientFilter.Client].StringTrimValue).ToList())
				{
					var clName = this.GetClientNum(cName, out no);
					TzNumberArray arr = new TzNumberArray();
					if (dict.ContainsKey(clName))
						arr = dict[clName];
					else
						dict[clName] = arr;

					arr.Add(no);
				}

				string nm = this.GetClientNum(clientName, out no);
				TzNumberArray narr = new TzNumberArray();
				if (dict.ContainsKey(nm))
					narr = dict[nm];
				else
					dict[nm] = narr;

				// If TzNumberArray returns a number other than the one asked for, the name is
				// rebuilt as base, "#", that number; e.g. asking for "Acme" (number 1) when Add
				// yields 2 gives "Acme#2".
				int result = add ? narr.Add(no) : narr.TryAdd(no);

				if (result != no)
					return string.Format("{0}#{1}", nm, result);

				if (!add)
					narr.Add(no);

				return clientName;
			}
		}

		/// <summary>
		/// Checks, in order, empty GUID, duplicate trimmed name, then duplicate GUID; the first
		/// failure sets msg, logs it and returns false.
		/// </summary>
		private bool CanAddClient(TzDataRow dr, out string msg)
		{
			msg = string.Empty;
			Guid guid = dr[TzClientFilter.ClientGUID].GuidValue;
			if (guid == Guid.Empty)
			{
				msg = ("Client '" + dr[TzClientFilter.Client].StringTrimValue + "' with empty GUID ignored. DB: '" +
				             dr[TzClientFrnFilter.DBKEY].StringTrimValue +
				             "'");
                TzServer.LogMessage("ClientsCache.CanAddClient", msg, 1);
				return false;
			}
			var dictByName = this._listClients.ToDictionary(i => i[TzClientFilter.Client].StringTrimValue, i => i[TzClientFrnFilter.DBKEY].StringTrimValue);
			if (dictByName.ContainsKey(dr[TzClientFilter.Client].StringTrimValue))
			{
				msg = "Database '" + dr[TzClientFrnFilter.DBKEY].StringTrimValue + "' and database '" +
				      dictByName[dr[TzClientFilter.Client].StringTrimValue] +
				      "' contains the same client '" + dr[TzClientFilter.Client].StringTrimValue + "'";
                TzServer.LogMessage("ClientsCache.CanAddClient", msg, 1);
				return false;
			}

			TzDataRow existsClient = this[guid];
			if (existsClient != null)
			{
				msg = "Database '" + dr[TzClientFrnFilter.DBKEY].StringTrimValue + "' and database '" +
				      existsClient[TzClientFrnFilter.DBKEY].StringTrimValue +
				      "' contains the same client '" + dr[TzClientFilter.Client].StringTrimValue + "'. GUID: " + dr[TzClientFilter.ClientGUID].StringTrimValue;
                TzServer.LogMessage("ClientsCache.CanAddClient", msg, 1);
				return false;
			}

			return true;
		}
	}
	#endregion ClientCache

	#region ClientDataCache
	/// <summary>
	/// Fiscal-year and VAT-period rows for one client; the two getters return lists of new
	/// TzDataRow objects built under TzSQLHelper.syncClientDataCache.
	/// </summary>
	public class ClientDataCache
	{
		readonly List<TzDataRow> _listFiscalYears = new List<TzDataRow>();
		readonly List<TzDataRow> _listVATPeriods = new List<TzDataRow>();

		public List<TzDataRow> FiscalYears
		{
			get
			{
				lock (TzSQLHelper.syncClientDataCache)
				{
					var result = new List<TzDataRow>(this._listFiscalYears.Count);
					foreach (var item in this._listFiscalYears)
						result.Add(new TzDataRow(item, false));
					return result;
				}
			}
		}

		public List<TzDataRow> VATPeriods
		{
			get
			{
				lock (TzSQLHelper.syncClientDataCache)
				{
					var result = new List<TzDataRow>(this._listVATPeriods.Count);
					foreach (var item in this._listVATPeriods)
						result.Add(new TzDataRow(item, false));
					return result;
				}
			}
		}

		public void AddFiscalYears(List<TzDataRow> fiscalYears)
		{
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow currentyRow in fiscalYears)
					this._listFiscalYears.Add(currentyRow);
			}
		}

		/// <summary>
		/// Upserts by row ID: unmatched rows are appended, matched ones updated through Import.
		/// </summary>
		public void RefreshFiscalYears(TzDataTable dt_FiscalYear)
		{
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow dr in dt_FiscalYear.Rows)
				{
					var foundRow = this._listFiscalYears.Find(item => item.ID == dr.ID);
					if (foundRow == null)
					{
						this._listFiscalYears.Add(dr);
						continue;
					}
					foundRow.Import(dr);
				}
			}
		}

		/// <summary>
		/// Matches rows to remove through a HashSet of IDs; the matches are copied to an array
		/// first so the list is not changed while Where walks it.
		/// </summary>
		public void DeleteFiscalYears(List<int> fiscalYearIDs)
		{
			HashSet<int> hash = new HashSet<int>(fiscalYearIDs);
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow row in this._listFiscalYears.Where(item => hash.Contains(item.ID)).ToArray())
					this._listFiscalYears.Remove(row);
			}
		}

		/// <summary>
		/// Rows are appended without sorting, so SetDateFrom works on insertion order.
		/// </summary>
		public void AddVATPeriods(List<TzDataRow> vatPeriods)
		{
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow currentyRow in vatPeriods)
					this._listVATPeriods.Add(currentyRow);
				this.SetDateFrom();
			}
		}

		public void RefreshVATPeriods(TzDataTable dt_VATPeriod)
		{
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow dr in dt_VATPeriod.Rows)
				{
					var foundRow = this._listVATPeriods.Find(item => item.ID == dr.ID);
					if (foundRow == null)
					{
						this._listVATPeriods.Add(dr);
						continue;
					}
					foundRow.Import(dr);
				}
				this.SetDateFrom();
			}
		}

		public void DeleteVATPeriods(List<int> vatPeriodIDs)
		{
			HashSet<int> hash = new HashSet<int>(vatPeriodIDs);
			lock (TzSQLHelper.syncClientDataCache)
			{
				foreach (TzDataRow row in this._listVATPeriods.Where(item => hash.Contains(item.ID)).ToArray())
					this._listVATPeriods.Remove(row);
				this.SetDateFrom();
			}
		}

		/// <summary>
		/// Sets each VAT period's dateUntil to one day before the next period's PeriodDate, e.g. a
		/// next period starting on the first of a month ends the previous one on the last day of
		/// the month before; the last period is left unchanged. Callers hold syncClientDataCache.
		/// </summary>
		private void SetDateFrom()
		{
			TzDataRow prevRow = null;
			foreach (TzDataRow currentyRow in this._listVATPeriods)
			{
				if (prevRow != null) prevRow[TzVATPeriodFrnFilter.dateUntil].Value = currentyRow[TzVATPeriodFilter.PeriodDate].DateValue.AddDays(-1);
				prevRow = currentyRow;
			}
		}

		/// <summary>
		/// After clearing, the refresh calls find no existing IDs and append every row; the nested
		/// lock is reentrant.
		/// </summary>
		public void ResetCache(TzDataTable dtFisclaYear, TzDataTable dtVatPeriod)
		{
			lock (TzSQLHelper.syncClientDataCache)
			{
				this._listFiscalYears.Clear();
				this._listVATPeriods.Clear();
				this.RefreshFiscalYears(dtFisclaYear);
				this.RefreshVATPeriods(dtVatPeriod);
			}
		}
	}
	#endregion ClientDataCache
}
