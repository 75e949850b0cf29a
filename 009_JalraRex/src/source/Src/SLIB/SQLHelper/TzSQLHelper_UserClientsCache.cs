/*
 * Keeps an in-memory list of user-client rows that is searched by login, client GUID and
 * optionally DBID, and updated from incoming rows or tables. Every member that reads or changes
 * the list takes the shared TzSQLHelper.syncUserClientsCache lock, so these calls do not
 * interleave with each other. Refresh looks up each incoming row through FindUserClients, then
 * imports it into the first cached match, removes that match, or adds a new row. Enumeration and
 * UserClients return new lists, so callers can iterate after the lock is released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;


namespace JalraRex
{
    /// <summary>
    /// کش subscription
    /// </summary>
    public class UserClientsCache : IEnumerable, IEnumerable<TzDataRow>
    {
        private readonly List<TzDataRow> _listUserClients = new();

        public List<TzDataRow> UserClients
        {
            get
            {
                lock (TzSQLHelper.syncUserClientsCache)
                {
                    // Builds a new list of new TzDataRow objects constructed from the cached rows,
                    // so callers do not get the cache's own list or row instances.
                    var l = new List<TzDataRow>(this._listUserClients.Count);
                    foreach (var dr in _listUserClients)
                    {
                        l.Add(new(dr));
                    }
                    return l;
                }
            }
        }

        public void Refresh(TzDataTable dt_UserClient, bool delete = false)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                foreach (TzDataRow drUserClientNew in dt_UserClient.Rows)
                {
                    // چک کن داشته باشیم در لیست در حافظه
                    List<TzDataRow> list = FindUserClients(drUserClientNew[TzUserClientFrnFilter.flt_Login].StringTrimValue, drUserClientNew[TzUserClientFrnFilter.flt_Client].GuidValue);
                    // Only list[0] is imported or removed; any further matches for the same login
                    // and client stay untouched. If the incoming row's client GUID is Guid.Empty,
                    // the lookup matches that login under any client.
                    if (list.Count > 0)
                    {
                        if (delete)
                        {
                            _listUserClients.Remove(list[0]);
                        }
                        else
                        {
                            // در اینجا داده های تغییر کرده را وارد می کنیم
                            list[0].Import(drUserClientNew);
                        }
                    }
                    else if (!delete)
                    {
                        // حذف نشده باشد
                        _listUserClients.Add(new(drUserClientNew));
                    }
                }// foreach
            }
        }

        public void Refresh(TzDataRow dr_UserClient, bool delete = false)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // چک کن داشته باشیم در لیست در حافظه
                List<TzDataRow> list = FindUserClients(dr_UserClient[TzUserClientFrnFilter.flt_Login].StringTrimValue, dr_UserClient[TzUserClientFrnFilter.flt_Client].GuidValue);
                if (list.Count > 0)
                {
                    if (delete)
                    {
                        _listUserClients.Remove(list[0]);
                    }
                    else
                    {
                        // در اینجا داده های تغییر کرده را وارد می کنیم
                        list[0].Import(dr_UserClient);
                    }
                }
                else if (!delete)
                {
                    // حذف نشده باشد
                    _listUserClients.Add(new(dr_UserClient));
                }
            }
        }

        public List<TzDataRow> FindUserClients(string login, Guid clientGuid, string dbID = null)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // Rows are ordered by DBID and then re-sorted by client code; because OrderBy is
                // stable, rows with equal client codes keep their DBID order. A null or empty dbID
                // and a Guid.Empty client each skip their filter.
                var temp = _listUserClients
                    .FindAll(x => x[TzUserClientFrnFilter.flt_Login].StringTrimValue.EqualNoCase(login) &&
                             (clientGuid == Guid.Empty || x[TzUserClientFrnFilter.flt_Client].GuidValue == clientGuid) &&
                             (string.IsNullOrEmpty(dbID) || x[TzUserClientFrnFilter.flt_DBI_DBID].StringTrimValue.EqualNoCase(dbID)))
                    .OrderBy(x => x[TzUserClientFrnFilter.flt_DBI_DBID].StringTrimValue)
                    .OrderBy(x => x[TzUserClientFrnFilter.flt_Client_Code].StringTrimValue)
                    .ToList();
                return temp;
            }
        }

        public List<TzDataRow> FindUserClients(string login, Guid clientGUID)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // فقط دسترسی های مربوط به این کاربر را برمی گرداند
                var temp = _listUserClients.FindAll(
                    x => x[TzUserClientFrnFilter.flt_Login].StringTrimValue.EqualNoCase(login) &&
                    (clientGUID == Guid.Empty || x[TzUserClientFrnFilter.flt_Client].GuidValue == clientGUID));
                return temp;
            }
        }

        public List<string> FindUserLogins(Guid clientGUID)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // The GUID must match exactly here, with no Guid.Empty wildcard. The same login
                // appears more than once if several cached rows share it.
                return _listUserClients.FindAll(x => x[TzUserClientFrnFilter.flt_Client].GuidValue == clientGUID)
                    .Select(x => x[TzUserClientFrnFilter.flt_Login].StringTrimValue)
                    .ToList();
            }
        }

        public void Delete(Guid clientGUID)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // All matches are gathered first and then removed one at a time from the cache
                // list.
                List<TzDataRow> usersToDelete = _listUserClients.FindAll(x => x[TzUserClientFrnFilter.flt_Client].GuidValue == clientGUID);
                while (usersToDelete.Count > 0)
                {
                    TzDataRow usersToDel = usersToDelete[0];
                    usersToDelete.RemoveAt(0);
                    _listUserClients.Remove(usersToDel);
                }
            }
        }

        /// <summary>
		/// الیافتن داده ردیف دسترسی کاربر
		/// </summary>
		/// <param name="login">شناسة کاربر</param>
        /// <param name="clientGUID">شماره شتتری</param>
		/// <returns></returns>
		internal TzDataRow FindUserClient(string login, Guid clientGUID)
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // Returns the first row matching both login and exact client GUID, or null when
                // none matches.
                return _listUserClients.Find(x => x[TzUserClientFrnFilter.flt_Login].StringTrimValue.EqualNoCase(login) &&
                x[TzUserClientFrnFilter.flt_Client].GuidValue == clientGUID);
            }
        }

        internal void Delete(List<TzDataRow> userClients)
        {
            // Returns early on an empty list without taking the lock; rows not held in the cache
            // are skipped by Remove.
            if (userClients.Count == 0)
            {
                return;
            }

            lock (TzSQLHelper.syncUserClientsCache)
            {
                userClients.ForEach(uc => _listUserClients.Remove(uc));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                // The snapshot is taken under the lock, so later changes to the cache do not
                // disturb an enumeration already in progress.
                return new List<TzDataRow>(this._listUserClients).GetEnumerator();
            }
        }

        IEnumerator<TzDataRow> IEnumerable<TzDataRow>.GetEnumerator()
        {
            lock (TzSQLHelper.syncUserClientsCache)
            {
                return new List<TzDataRow>(this._listUserClients).GetEnumerator();
            }
        }
    }
}
