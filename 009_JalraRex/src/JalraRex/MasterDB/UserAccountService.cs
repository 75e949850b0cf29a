/*
 * Keeps an in-memory view of user accounts from the master database, alongside per-login session
 * state: client GUID, last use time and login attempts. That state lives in a separate dictionary,
 * so it survives every reload of account rows. GetUsers fills the list cache lazily through
 * InitCache, while GetUser fills the login dictionary one entry at a time. NewUser, SaveUser and
 * DeleteUser write to the database first, then update the session state and whichever caches are
 * populated. Public readers get new UserAccount instances built from cached entries rather than
 * the cached objects. CheckRestriction counts existing users against license limits before an
 * active user is added or saved.
 */
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.IO;
using IxtaVik;


namespace JalraRex.MasterDB
{
    //==============================================================
    public class UserAccountService
    {
        /// <summary>
        /// Per-login state that is not loaded from the database. ProcessCacheData copies it onto
        /// each UserAccount instance fetched by InitCache or GetUser, and back from callers on
        /// save.
        /// </summary>
        internal class CacheData
        {
            public Guid currClientGUID;
            public DateTime useClientTime;
            public DateTime loginTryTime;
            public int loginTryCount;
            /// <summary>
            /// The SQL datetime minimum marks a time as not yet set, because DateTime.MinValue is
            /// outside the range SQL datetime accepts.
            /// </summary>
            public CacheData()
            {
                currClientGUID = Guid.Empty;
                useClientTime = SqlDateTime.MinValue.Value;
                loginTryTime = SqlDateTime.MinValue.Value;
            }
        }



        //--------------------------------------------------------------
        private List<UserAccount> listUsersCache;
        /// <summary>
        /// Guards listUsersCache and the check-then-act sequences on dictUsersCache. The dictionary
        /// alone would not make those sequences atomic.
        /// </summary>
        private readonly object syncUsers = new object();

        /// <summary>
        /// Logins are matched case-insensitively, so "Admin" and "admin" share one entry.
        /// </summary>
        private ConcurrentDictionary<string, UserAccount> dictUsersCache = new ConcurrentDictionary<string, UserAccount>(StringComparer.OrdinalIgnoreCase);
        //--------------------------------------------------------------
        private readonly object syncCache = new object();
        /// <summary>
        /// Session state per login, also case-insensitive. Reads and writes go through
        /// ProcessCacheData under syncCache.
        /// </summary>
        private ConcurrentDictionary<string, CacheData> dictCacheData = new ConcurrentDictionary<string, CacheData>(StringComparer.OrdinalIgnoreCase);
        //--------------------------------------------------------------
        private readonly object syncObjects = new object();
        /// <summary>
        /// Lock objects handed out by GetLock, one per login (case-insensitive). Nothing in this
        /// class removes them.
        /// </summary>
        private ConcurrentDictionary<string, object> dictSyncObjects = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        //--------------------------------------------------------------
        public UserAccountService()
        {
            
        }
        //--------------------------------------------------------------
        private void InitCache(MasterDBContext db)
        {
            // Only the login dictionary is cleared here. dictCacheData is kept, so each reloaded
            // entity gets its earlier session state back through the get call below.
            dictUsersCache.Clear();
            listUsersCache = db.UserAccount.Include(u => u.UserGroup).ToList();
            foreach (UserAccount user in listUsersCache)
            {
                ProcessCacheData(user, get: true);
                //**************************************************************
                UserGroup userGroup = user.UserGroup;
                // Falls back to a lookup by group name when the Include did not populate the
                // navigation property.
                if (userGroup == null)
                    userGroup = db.UserGroup.Find(user.userGroupName);
                user.sar = userGroup.sar;
                // TryAdd keeps the first entry when two logins differ only by case.
                dictUsersCache.TryAdd(user.login, user);
            }
        }
        //--------------------------------------------------------------
        public void ProcessCacheData(UserAccount user, bool get = false, bool set = false, bool delete = false)
        {
            // One mode must be chosen. If several are set, delete wins, then get is applied before
            // set.
            if (!get && !set && !delete)
                throw new ArgumentException();

            lock (syncCache)
            {
                CacheData data = null;

                // On get or set, a missing login gets a fresh default entry. A get for an unknown
                // login therefore resets the user to an empty GUID, minimum times and zero
                // attempts.
                if (dictCacheData.ContainsKey(user.login))
                {
                    data = dictCacheData[user.login];
                    //----------------------------------------------------------
                    if (delete)
                    {
                        // Delete removes the entry and copies no fields.
                        dictCacheData.TryRemove(user.login, out data);
                        return;
                    }
                }
                //--------------------------------------------------------------
                else
                {
                    // Deleting a login with no entry does nothing.
                    if (delete)
                        return;

                    data = new CacheData();
                    dictCacheData.TryAdd(user.login, data);
                }
                //--------------------------------------------------------------
                if (get)
                {
                    user.currClientGUID = data.currClientGUID;
                    user.useClientTime = data.useClientTime;
                    user.loginTryCount = data.loginTryCount;
                    user.loginTryTime = data.loginTryTime;
                }
                //--------------------------------------------------------------
                else if (set)
                {
                    data.currClientGUID = user.currClientGUID;
                    data.useClientTime = user.useClientTime;
                    data.loginTryCount = user.loginTryCount;
                    data.loginTryTime = user.loginTryTime;
                }
            }
        }
        //--------------------------------------------------------------
        public object GetLock(string login)
        {
            // The lock makes the lookup and the add one step, so two callers asking for the same
            // login (in any case) get the same object.
            lock (syncObjects)
            {
                if (dictSyncObjects.ContainsKey(login))
                    return dictSyncObjects[login];
                object o = new object();
                dictSyncObjects.TryAdd(login, o);
                return o;
            }
        }
        //--------------------------------------------------------------
        public int Count
        {
            get
            {
                // Uses the list cache only once GetUsers has loaded it. Otherwise it counts rows
                // in the database without filling the cache, and that query runs outside the lock.
                lock (syncUsers)
                {
                    if (listUsersCache != null)
                        return listUsersCache.Count;
                }
                //--------------------------------------------------------------
                using (MasterDBContext db = MasterDBContext.Create())
                    return db.UserAccount.Count();
            }
        }
        //--------------------------------------------------------------
        public List<UserAccount> GetUsers()
        {
            lock (syncUsers)
            {
                // The cache is built under syncUsers, so concurrent first calls load the list only
                // once.
                if (listUsersCache == null)
                    using (MasterDBContext db = MasterDBContext.Create())
                        InitCache(db);
                // Returns new UserAccount instances built from each cached entry, not the cached
                // objects themselves.
                List<UserAccount> users = new List<UserAccount>(listUsersCache.Count);
                foreach (UserAccount u in listUsersCache)
                    users.Add(new UserAccount(u));
                return users;
            }
        }
        //--------------------------------------------------------------
        public UserAccount GetUser(string login, bool onlyCache = false, bool useCache = true)
        {
            // An empty login is rejected the same way as null.
            if (string.IsNullOrEmpty(login))
                throw new ArgumentNullException(nameof(login));
            //--------------------------------------------------------------
            UserAccount user = null;
            //--------------------------------------------------------------
            if (useCache)
                lock (syncUsers)
                    if (dictUsersCache.ContainsKey(login))
                    {
                        // On a hit, current session state is copied into the cached entity before
                        // a new instance is built from it.
                        user = dictUsersCache[login];
                        if (user == null)
                            return null;
                        ProcessCacheData(user, get: true);
                        return new UserAccount(user);
                    }
                    else if (onlyCache)
                        return null;
            //--------------------------------------------------------------
            using (MasterDBContext db = MasterDBContext.Create())
                user = GetUser(db, login);
            //--------------------------------------------------------------
            if (user != null)
            {
                // The freshly loaded entity replaces any cached entry. listUsersCache is not
                // touched here.
                lock (syncUsers)
                    if (dictUsersCache.ContainsKey(login))
                        dictUsersCache[login] = user;
                    else
                        dictUsersCache.TryAdd(login, user);
                user = new UserAccount(user);
            }
            //--------------------------------------------------------------
            return user;
        }
        //--------------------------------------------------------------
        public TzCommandError NewUser(UserAccount user, bool checkRestriction = true)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            if (string.IsNullOrEmpty(user.login))
                throw new ArgumentNullException(nameof(user.login));

            // The group-license flag is derived from whether licenseName is set, not taken from
            // the caller.
            user.useGroupLicense = !string.IsNullOrEmpty(user.licenseName);
            //--------------------------------------------------------------
            if (checkRestriction && CheckRestriction(user) != TzCommandError.SERVER_NOERROR)
                return TzCommandError.ERROR_SERVER_RESTRICTION_USERS_COUNT_EXCEEDED;
            //--------------------------------------------------------------
            using (MasterDBContext db = MasterDBContext.Create())
            {
                // The uniqueness check goes through the cached GetUser, which falls back to the
                // database on a miss.
                UserAccount u = GetUser(user.login, false, true);
                if (u != null) // user with name exists
                    return TzCommandError.ERROR_USER_NAME_IS_NOT_UNIQUE;
                db.UserAccount.Add(user);
                db.SaveChanges();
                // The row is read back after saving so the caches hold the stored values.
                u = db.UserAccount.Find(user.login);
                if (u == null)
                    throw new Exception($"UserAccount '{user.login}' not exists");
                //**************************************************************
                ProcessCacheData(user, set: true);
                UserGroup userGroup = db.UserGroup.Find(u.userGroupName);
                if (userGroup != null)
                    u.sar = userGroup.sar;
                //**************************************************************
                lock (syncUsers)
                {
                    // The stored values are copied back onto the caller's object. The new entity
                    // joins the caches only if the list is already loaded; otherwise the next
                    // GetUsers reads it from the database.
                    user.Import(u);
                    if (listUsersCache != null)
                    {
                        listUsersCache.Add(u);
                        dictUsersCache.TryAdd(user.login, u);
                    }
                }
            }
            return TzCommandError.SERVER_NOERROR;
        }
        //--------------------------------------------------------------
        public TzCommandError SaveUser(UserAccount user, TzFilter updFilter = null, bool checkRestriction = true)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            if (string.IsNullOrEmpty(user.login))
                throw new ArgumentNullException(nameof(user.login));
            //--------------------------------------------------------------
            if (updFilter == null)
                updFilter = TzTableProvider.Instance[TzTable.U_ACCT].FilterPrimary.All
                    ^ TzUserAccountFilter.LOGIN
                    ^ TzUserAccountFilter.SyncTime;
            else
                updFilter |= TzUserAccountFilter.LOGIN | TzUserAccountFilter.SyncTime;
            //--------------------------------------------------------------
            bool useGroupLicense = !string.IsNullOrEmpty(user.licenseName);
            // If the presence of a license name changed, the flag is flipped and both license
            // columns are forced into the update.
            if (useGroupLicense != user.useGroupLicense)
            {
                user.useGroupLicense = useGroupLicense;
                updFilter |= TzUserAccountFilter.LicenseName | TzUserAccountFilter.USE_GROUP_LICENSE;
            }
            //--------------------------------------------------------------
            if (!user.isInactive && checkRestriction)
            {
                TzCommandError error = CheckRestriction(user);
                if (error != TzCommandError.SERVER_NOERROR)
                    return error;
            }
            //--------------------------------------------------------------
            user.syncTime = TzIxtaVikHelper.SqlDateTime(DateTime.Now);
            //--------------------------------------------------------------
            using (MasterDBContext db = MasterDBContext.Create())
            {
                // onlyCache is true here, so the save fails unless the login is already in the
                // dictionary, even if it exists in the database. The returned object is a new
                // instance, not the cached one.
                UserAccount u = GetUser(user.login, true);
                if (u == null)
                    throw new Exception($"UserAccount '{user.login}' not exists");

                // Navigation properties are cleared on both objects, so marking the entity
                // Modified does not also attach a UserGroup graph.
                user.UserGroup = null;
                // Only columns in updFilter are taken from the caller. Marking the whole entity
                // Modified then writes every scalar column, with the rest keeping the values from
                // the cached copy.
                u.Import(user, updFilter);
                u.UserGroup = null;
                db.Entry(u).State = EntityState.Modified;
                db.SaveChanges();
                ProcessCacheData(user, set: true);
                //----------------------------------------------------------
                u = GetUser(db, user.login);
                //----------------------------------------------------------
                lock (syncUsers)
                {
                    user.Import(u);
                    if (listUsersCache != null)
                    {
                        // The list entry is updated in place. After InitCache it is the same
                        // object as the dictionary entry, but entries added by GetUser are
                        // separate objects and keep their old values.
                        UserAccount x = listUsersCache.Find(
                            item => TzIxtaVikHelper.EqualNoCase(item.login, user.login, false)
                        );
                        if (x != null)
                            x.Import(u);
                    }
                }
            }
            return TzCommandError.SERVER_NOERROR;
        }
        //--------------------------------------------------------------
        public void DeleteUser(UserAccount user)
        {
            if (user == null)
                throw new ArgumentNullException(nameof(user));
            if (string.IsNullOrEmpty(user.login))
                throw new ArgumentNullException(nameof(user.login));
            //--------------------------------------------------------------
            using (MasterDBContext db = MasterDBContext.Create())
            {
                UserAccount u = db.UserAccount.Find(user.login);
                if (u == null)
                    throw new Exception($"UserAccount '{user.login}' not exists");
                // Deletion is refused unless another active user in the "Administrator" group
                // remains. For example, with one active and one inactive administrator, deleting
                // the active one throws.
                bool any = db.UserAccount.Any(x => x.login != user.login && x.userGroupName == "Administrator" && x.isInactive == false);
                if (!any)
                    throw new Exception(TzLocalization.GetEnumText(TzCommandError.ERROR_SERVER_USER_ADMIN_DELETE));
                db.UserAccount.Remove(u);
                db.SaveChanges();
                // Session state is dropped only after the database delete succeeds.
                ProcessCacheData(user, delete: true);
                lock (syncUsers)
                {
                    if (listUsersCache != null)
                    {
                        UserAccount x = listUsersCache.Find(
                            item => TzIxtaVikHelper.EqualNoCase(item.login, user.login, false)
                        );
                        if (x != null)
                            listUsersCache.Remove(x);
                    }
                    if (dictUsersCache.ContainsKey(user.login))
                        dictUsersCache.TryRemove(user.login, out u);
                }
            }
        }
        //--------------------------------------------------------------
        public void DeleteAll()
        {
            // Session state is cleared before the rows are removed.
            lock (syncCache)
                dictCacheData.Clear();

            using (MasterDBContext db = MasterDBContext.Create())
            {
                db.UserAccount.RemoveRange(db.UserAccount);
                db.SaveChanges();
                //----------------------------------------------------------
                lock (syncUsers)
                {
                    // Nulling the list makes the next GetUsers reload from the now empty table.
                    listUsersCache = null;
                    dictUsersCache.Clear();
                }
            }
        }
        //--------------------------------------------------------------
        public void RefreshSar(UserGroup userGroup)
        {
            // Only list entries are updated. Dictionary entries loaded separately by GetUser keep
            // their old sar until reloaded.
            lock (syncUsers)
                if (listUsersCache != null)
                    foreach (UserAccount user in listUsersCache)
                        if (TzIxtaVikHelper.EqualNoCase(user.userGroupName, userGroup.name, false))
                            user.sar = userGroup.sar;
        }
        //--------------------------------------------------------------
        TzCommandError CheckRestriction(UserAccount user)
        {
            // Inactive users never count against a license.
            if (user.isInactive)
                return TzCommandError.SERVER_NOERROR;
            //--------------------------------------------------------------
            string licenseFile = TzLicenseManager.GetFileNameByGroup(user.licenseName);
            // A license file named license.lic (compared trimmed and case-insensitively) is
            // rejected before any counting.
            if ("license.lic".ToLower().Trim() == licenseFile.ToLower().Trim())
                return TzCommandError.ERROR_LICENSE_MIXED_WEB_NAMED_USERS;
            //--------------------------------------------------------------
            TzLicenseInstance licenseInstance = new TzLicenseInstance(licenseFile);
            //--------------------------------------------------------------
            List<TzDataRow> rows = GetUsers().Select(u => u.Row).ToList();
            //**************************************************************
            TzUserAccountLicenseItem l = licenseInstance.AllLicenseItems[TzLicenseItemType.UserAccount] as TzUserAccountLicenseItem;
            //--------------------------------------------------------------
            if (user.isObbenixUser)
            {
                // Counts users already under this license group, plus one if this call turns the
                // flag on. Example: limit 10, 10 counted, flag newly set gives 11 > 10, so the
                // call fails. A limit of 0 or less skips this check.
                int nUsersCount = l.GetCount(licenseInstance.GroupName, rows);
                //--------------------------------------------------------------
                if (IsValueIncreased(user, TzUserAccountFilter.IS_OBBENIX_USER, licenseInstance.GroupName))
                    nUsersCount++;
                //--------------------------------------------------------------
                if (l.RestrictionCount > 0 && nUsersCount > l.RestrictionCount)
                    return TzCommandError.ERROR_SERVER_RESTRICTION_USERS_COUNT_EXCEEDED;
            }
            //--------------------------------------------------------------
            if (user.isWebUser && !l.IsTopalino)
            {
                // Web users are counted only when the license item is not IsTopalino, and are
                // compared against the package's TotalWebUserCount.
                int nWebUserCount = l.GetWebUsersCount(user.licenseName, rows);

                if (IsValueIncreased(user, TzUserAccountFilter.IS_WEB_USER, licenseInstance.GroupName))
                    nWebUserCount++;
                //--------------------------------------------------------------
                TzWebUserPackage lw = licenseInstance.AllLicenseItems[TzLicenseItemType.WebUserPackage] as TzWebUserPackage;
                //--------------------------------------------------------------
                if (nWebUserCount > lw.TotalWebUserCount)
                    return TzCommandError.ERROR_SERVER_RESTRICTION_WEB_USERS_COUNT_EXCEEDED;
            }
            //--------------------------------------------------------------
            if (user.isAPIUser && !user.isObbenixUser)
            {
                // API users are counted only when they are not also flagged as Obbenix users.
                int nApiUserCount = l.GetApiUsersCount(user.licenseName, rows);

                if (IsValueIncreased(user, TzUserAccountFilter.IS_API_USER, licenseInstance.GroupName))
                    nApiUserCount++;
                //--------------------------------------------------------------
                TzApiUser la = licenseInstance.AllLicenseItems[TzLicenseItemType.ApiUser] as TzApiUser;
                //--------------------------------------------------------------
                if (nApiUserCount > la.RestrictionCount)
                    return TzCommandError.ERROR_SERVER_RESTRICTION_API_USERS_COUNT_EXCEEDED;
            }
            //--------------------------------------------------------------
            return TzCommandError.SERVER_NOERROR;
        }
        //--------------------------------------------------------------
        public bool IsValueIncreased(UserAccount user, Enum valueEnum, string groupName)
        {
            //--------------------------------------------------------------
            if (user.isInactive)
                return false;
            //--------------------------------------------------------------
            if (!user.Row[valueEnum].BooleanValue)
                return false;
            //--------------------------------------------------------------
            UserAccount u2 = GetUser(user.login);
            // True means the flag, set on the incoming user, would add one more user to the count.
            // That happens when the login is not stored yet, is stored as inactive, belongs to
            // another license group, or has the flag off. Example: stored with IS_WEB_USER false
            // and now true returns true.
            if (u2 == null)
                return true;
            if (u2.isInactive)
                return true;
            //--------------------------------------------------------------
            if (!TzIxtaVikHelper.EqualNoCase(u2.Row[TzUserAccountFilter.LicenseGroupName].StringTrimValue, groupName, false))
                return true;
            //--------------------------------------------------------------
            if (!u2.Row[valueEnum].BooleanValue)
                return true;
            //--------------------------------------------------------------
            return false;
        }
        //--------------------------------------------------------------
        private UserAccount GetUser(MasterDBContext db, string login)
        {
            // The login length is checked against the LOGIN column's maxSymbols before the lookup,
            // so an overlong login raises ObbenixException with ERROR_USER_NAME_INVALID.
            TzUserAccountDataRow r = new TzUserAccountDataRow();
            int maxSymbols = r[TzUserAccountFilter.LOGIN].maxSymbols;
            if (login.Length > maxSymbols)
                throw new ObbenixException($"Login length is too long. Login: {login}. Maximum length: {maxSymbols}", TzCommandError.ERROR_USER_NAME_INVALID);
            UserAccount user = db.UserAccount.Find(login);
            if (user != null)
            {
                // Loaded entities get their session state, and the group's sar when the group is
                // found. Otherwise sar keeps its loaded value.
                ProcessCacheData(user, get: true);
                //**************************************************************
                UserGroup userGroup = db.UserGroup.Find(user.userGroupName);
                if (userGroup != null)
                    user.sar = userGroup.sar;
            }
            return user;
        }
        //--------------------------------------------------------------
    }


}
