/*
 * Keeps user groups from the master database in two in-memory caches: a full list, filled on the
 * first GetUserGroups call, and a name-keyed dictionary that single lookups also fill. Read
 * methods hand out copies made with the UserGroup copy constructor, so callers never hold the
 * cached objects. Write methods change the database first and then update the cached objects under
 * syncGroups. Admin groups always have their sar forced to adminSARString, both when the cache
 * loads and on save. A change to sar is passed on to the user account service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data;
using IxtaVik;

namespace JalraRex.MasterDB
{
  #region UserGroupService
  public class UserGroupService
  {
    #region Members
    /// <summary>
    /// Guards listGroupsCache and dictGroupsCache together, so a reader never sees one changed and
    /// the other not yet.
    /// </summary>
    readonly object syncGroups = new object(); // private
    readonly object syncObjects = new object();
    /// <summary>
    /// Computed once per process and shared by all instances; it is the only sar value an admin
    /// group may hold.
    /// </summary>
    static string adminSARString = new SaR().SetAdminRights().SarToString();
    private UserAccountService userService;
    private ConcurrentDictionary<string, object> dictSyncObjects = new ConcurrentDictionary<string, object>();
    private List<UserGroup> listGroupsCache;
    private ConcurrentDictionary<string, UserGroup> dictGroupsCache = new ConcurrentDictionary<string, UserGroup>();
    #endregion Members
    #region Constructors
    public UserGroupService(UserAccountService userService)
    {
      this.userService = userService;
    }
    /// <summary>
    /// Runs only under syncGroups from GetUserGroups. Any admin group whose stored sar differs
    /// (ignoring case) is rewritten and saved at once, one SaveChanges per group, before it is
    /// cached. TryAdd keeps the first group for a given exact-case name.
    /// </summary>
    private void InitCache(MasterDBContext db)
    {
      dictGroupsCache.Clear();
      listGroupsCache = db.UserGroup.ToList();
      foreach (UserGroup ug in listGroupsCache)
      {
        if (ug.IsAdmin && !TzIxtaVikHelper.EqualNoCase(ug.sar, adminSARString))
        {
          ug.sar = adminSARString;
          db.Entry(ug).State = System.Data.Entity.EntityState.Modified;
          db.SaveChanges();
        }
        dictGroupsCache.TryAdd(ug.name, ug);
      }
    }
    /// <summary>
    /// Hands out one lock object per name, so callers can serialize work on the same name. The
    /// outer lock makes the check and the add one step, so two threads asking for a new name get
    /// the same object. DeleteAll discards these objects.
    /// </summary>
    public object GetLock(string name)
    {
      object sync;
      lock (syncObjects)
      {
        if (dictSyncObjects.ContainsKey(name))
          sync = dictSyncObjects[name];
        else
        {
          sync = new object();
          dictSyncObjects.TryAdd(name, sync);
        }
      }
      return sync;
    }
    #endregion Constructors
    #region Service methods
    /// <summary>
    /// Uses the cached list only when it is loaded. Otherwise it counts rows in the database
    /// outside the lock and leaves the cache empty.
    /// </summary>
    public int Count
    {
      get
      {
        lock (syncGroups)
          if (listGroupsCache != null)
            return listGroupsCache.Count;
        using (MasterDBContext db = MasterDBContext.Create())
          return db.UserGroup.Count();
      }
    }
    /// <summary>
    /// The list loads lazily on the first call and stays until DeleteAll sets it back to null.
    /// Copies are returned, so edits by callers do not reach the cache.
    /// </summary>
    public List<UserGroup> GetUserGroups()
    {
      lock (syncGroups)
      {
        if (listGroupsCache == null)
        {
          dictGroupsCache.Clear();
          using (MasterDBContext db = MasterDBContext.Create())
            InitCache(db);
          foreach (UserGroup ug in listGroupsCache)
            dictGroupsCache.TryAdd(ug.name, ug);
        }
        List<UserGroup> listResult = new List<UserGroup>(listGroupsCache.Count);
        foreach (UserGroup ug in listGroupsCache)
          listResult.Add(new UserGroup(ug));
        return listResult;
      }
    }
    /// <summary>
    /// With useCache, a dictionary hit returns a copy, and with onlyCache a miss returns null
    /// without touching the database. Otherwise the database is read outside the lock, and a found
    /// group is stored under the exact name given. It goes into the dictionary only, not the list.
    /// </summary>
    public UserGroup GetUserGroup(string userGroupName, bool onlyCache = false, bool useCache = true)
    {
      if (string.IsNullOrEmpty(userGroupName))
        throw new ArgumentNullException("userGroupName");
      UserGroup userGroup = null;
      if (useCache)
      {
        lock (syncGroups)
        {
          if (dictGroupsCache.ContainsKey(userGroupName))
          {
            userGroup = dictGroupsCache[userGroupName];
            if (userGroup == null)
              return null;
            else
              return new UserGroup(userGroup);
          }
          if (onlyCache)
            return null;
        }
      }
      using (MasterDBContext db = MasterDBContext.Create())
        userGroup = GetUserGroup(db, userGroupName);
      if (userGroup != null)
      {
        lock (syncGroups)
        {
          if (dictGroupsCache.ContainsKey(userGroupName))
            dictGroupsCache[userGroupName] = userGroup;
          else
            dictGroupsCache.TryAdd(userGroupName, userGroup);
        }
        userGroup = new UserGroup(userGroup);
      }
      return userGroup;
    }
    /// <summary>
    /// Fails with ExistsGroupName if the name is found in the cache or the database. After saving,
    /// the new group joins the caches only if the list is already loaded. Otherwise the next
    /// GetUserGroup fetches it from the database.
    /// </summary>
    public TzCommandError NewUserGroup(UserGroup userGroup)
    {
      if (userGroup == null)
        throw new ArgumentNullException("userGroup");
      if (string.IsNullOrEmpty(userGroup.name))
        throw new ArgumentNullException("userGroup.name");
      using (MasterDBContext db = MasterDBContext.Create())
      {
        UserGroup dbUserGroup = GetUserGroup(userGroup.name, false, true);
        if (dbUserGroup != null)
          return TzCommandError.ExistsGroupName;
        db.UserGroup.Add(userGroup);
        db.SaveChanges();
        dbUserGroup = db.UserGroup.Find(userGroup.name);
        if (dbUserGroup == null)
          throw new Exception("UserGroup '" + userGroup.name + "' not exists");
        lock (syncGroups)
        {
          userGroup.Import(dbUserGroup);
          if (listGroupsCache != null)
          {
            listGroupsCache.Add(dbUserGroup);
            dictGroupsCache.TryAdd(userGroup.name, dbUserGroup);
          }
        }
        return TzCommandError.None;
      }
    }
    /// <summary>
    /// updSar is taken from the caller's filter before admin enforcement. So if sar is added here
    /// only because an admin group's sar differed, the row is saved but RefreshSar is not called.
    /// </summary>
    public void SaveUserGroup(UserGroup userGroup, TzFilter updFilter = null)
    {
      if (userGroup == null)
        throw new ArgumentNullException("userGroup");
      if (string.IsNullOrEmpty(userGroup.name))
        throw new ArgumentNullException("userGroup.name");
      // updFilter == null - значит обновляем только определенную группу (сервером), не сохраняем старые признаки
      if (updFilter == null)
        updFilter = TzTableProvider.Instance[TzTable.UserGroup].FilterPrimary.All ^ TzUserGroupFilter.name; // не обновляем имя группы
      else
        updFilter = updFilter | TzUserGroupFilter.syncTime;
      bool updSar = updFilter.Contains(TzUserGroupFilter.sar);
      if (userGroup.IsAdmin && !TzIxtaVikHelper.EqualNoCase(userGroup.sar, adminSARString))
      {
        userGroup.sar = adminSARString;
        updFilter |= TzUserGroupFilter.sar;
      }
      userGroup.syncTime = DateTime.Now.SqlDateTime();
      using (MasterDBContext db = MasterDBContext.Create())
      {
        // This lookup returns a detached copy, which is then attached as Modified. EF therefore
        // writes every column of the copy, with only the filtered fields taken from the caller.
        UserGroup dbUserGroup = GetUserGroup(userGroup.name, false, true);
        if (dbUserGroup == null)
          throw new Exception("UserGroup '" + userGroup.name + "' not exists");
        dbUserGroup.Import(userGroup, updFilter);
        db.Entry(dbUserGroup).State = EntityState.Modified;
        db.SaveChanges();
        // The re-read after saving is copied back into the caller's object and into both caches.
        // The list is matched ignoring case, the dictionary by exact key.
        dbUserGroup = GetUserGroup(db, userGroup.name);
        lock (syncGroups)
        {
          userGroup.Import(dbUserGroup);
          if (listGroupsCache != null)
          {
            UserGroup cacheUserGroup = listGroupsCache.Find(u => TzIxtaVikHelper.EqualNoCase(u.name, userGroup.name));
            if (cacheUserGroup != null)
              cacheUserGroup.Import(dbUserGroup);
          }
          UserGroup dictUserGroup;
          if (dictGroupsCache.TryGetValue(userGroup.name, out dictUserGroup))
            dictUserGroup.Import(dbUserGroup);
        }
      }
      if (updSar)
        userService.RefreshSar(userGroup);
    }
    public void DeleteUserGroup(UserGroup userGroup)
    {
      if (userGroup == null)
        throw new ArgumentNullException("userGroup");
      if (string.IsNullOrEmpty(userGroup.name))
        throw new ArgumentNullException("userGroup.name");
      using (MasterDBContext db = MasterDBContext.Create())
      {
        UserGroup dbUserGroup = db.UserGroup.Find(userGroup.name);
        if (dbUserGroup == null)
          throw new Exception("UserGroup '" + userGroup.name + "' not exists");
        // System groups cannot be deleted, and the exception carries the localized
        // NotAllowedDeleted text.
        if (dbUserGroup.isSystem)
          throw new Exception(TzLocalization.GetEnumText(TzCommandError.NotAllowedDeleted));
        db.UserGroup.Remove(dbUserGroup);
        db.SaveChanges();
        lock (syncGroups)
        {
          if (listGroupsCache != null)
          {
            UserGroup cacheUserGroup = listGroupsCache.Find(u => TzIxtaVikHelper.EqualNoCase(u.name, userGroup.name));
            if (cacheUserGroup != null)
              listGroupsCache.Remove(cacheUserGroup);
          }
          // The out argument reuses dbUserGroup only to satisfy TryRemove, because the removed
          // value is not used.
          if (dictGroupsCache.ContainsKey(userGroup.name))
            dictGroupsCache.TryRemove(userGroup.name, out dbUserGroup);
        }
      }
    }
    /// <summary>
    /// Lock objects are cleared first. Setting the list to null makes the next GetUserGroups reload
    /// from the database.
    /// </summary>
    public void DeleteAll()
    {
      lock (syncObjects)
        dictSyncObjects.Clear();
      using (MasterDBContext db = MasterDBContext.Create())
      {
        db.UserGroup.RemoveRange(db.UserGroup);
        db.SaveChanges();
        lock (syncGroups)
        {
          listGroupsCache = null;
          dictGroupsCache.Clear();
        }
      }
    }
    #endregion Service methods
    #region Internal Methods
    /// <summary>
    /// Find looks up by primary key, and the result is tracked by the given context.
    /// </summary>
    private UserGroup GetUserGroup(MasterDBContext db, string name)
    {
      return db.UserGroup.Find(name);
    }
    #endregion Internal Methods
  }
  #endregion UserGroupService
}
