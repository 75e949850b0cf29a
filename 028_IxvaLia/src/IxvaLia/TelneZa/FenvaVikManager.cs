using AutoMapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading;
using PelvaTor;
using NorteNix;
using NorteNix.Models;
using IxtaVik;
using IxtaVik.DataView;
using IxvaLia.TelneZa.Helpers;
using Newtonsoft.Json;
// die Datenansichten der Datenansicht-Manager (IxtaVik.DataView), nicht die gleichnamigen DTOs aus NorteNix.Models
using PostingDataView = IxtaVik.DataView.PostingDataView;
using ReceivablesInvoiceDataView = IxtaVik.DataView.ReceivablesInvoiceDataView;

namespace IxvaLia.TelneZa
{
    /// <summary>
    /// Starts unconnected, so Connect must succeed before any member that dereferences _manager is
    /// used. Otherwise those members throw NullReferenceException.
    /// </summary>
    public class FenvaVikManager : IDisposable
    {
        /// <summary>
        /// Registry of live sessions shared by all threads, keyed by the SessionID string, with at
        /// most one instance per key.
        /// </summary>
        private static ConcurrentDictionary<string, FenvaVikManager> _fenvaVikManagers = new ConcurrentDictionary<string, FenvaVikManager>();
        /// <summary>
        /// Idle timeout for sessions without KeepAlive: 30 minutes is 1,800,000 ms, well inside the
        /// int range.
        /// </summary>
        private static int CleanDelay = (int)TimeSpan.FromMinutes(30).TotalMilliseconds;

        /// <summary>
        /// Null before the first Connect and again after Disconnect. Connected, TryReconnect and
        /// Disconnect check it, but the data methods do not.
        /// </summary>
        private RestClientManager _manager;
        /// <summary>
        /// Assigned only after a successful login and made read-only, so TryReconnect can log in
        /// again with the same credentials.
        /// </summary>
        private SecureString _password;
        /// <summary>
        /// Created lazily by LastActivity and disposed by Disconnect. It is always read and written
        /// under syncTimer.
        /// </summary>
        private TimerEx _timer;
        /// <summary>
        /// Random per instance unless the SessionID setter replaces it. The string form is the
        /// registry key.
        /// </summary>
        private Guid _sessionID = Guid.NewGuid();
        /// <summary>
        /// Guards _timer and the _isDisposing check in LastActivity. Clean only TryEnters it, so a
        /// tick never waits behind a refresh.
        /// </summary>
        private readonly object syncTimer = new object();
        internal readonly object syncRoot = new object();
        /// <summary>
        /// Serializes the GetVATs overloads, because selecting the global VAT period and then
        /// loading its codes must not interleave with another caller.
        /// </summary>
        private readonly object vatSyncRoot = new object();
        /// <summary>
        /// Set by Dispose and never reset. From then on LastActivity returns false, so lookups of
        /// this session return null.
        /// </summary>
        private bool _isDisposing = false;

        /// <summary>
        /// Chooses the timer period in LastActivity and whether activity restarts the countdown.
        /// Connect overwrites it with its keepAlive argument.
        /// </summary>
        public bool KeepAlive { get; set; }
       
        /// <summary>
        /// True only while a manager exists and reports it is logged in.
        /// </summary>
        public bool Connected { get { return _manager != null && _manager.IsLogined; } }
        /// <summary>
        /// Set any new value before Connect, because AddFenvaVikManager reads this key once at
        /// registration and a later change does not move the dictionary entry.
        /// </summary>
        public string SessionID
        {
            get
            {
                return _sessionID.ToString();
            }
            set
            {
                // Guid.Parse throws on a null or malformed string, leaving the previous ID in
                // place.
                _sessionID = Guid.Parse(value);
            }
        }

        public static int ActiveManagersCount { get { return _fenvaVikManagers.Count; } }

        /// <summary>
        /// Runs once per AppDomain before the first use of the type. It configures the static
        /// Mapper that every Map call in this class depends on.
        /// </summary>
        static FenvaVikManager()
        {
            Mapper.Initialize(cfg => cfg.AddProfile<TelneZaMapperProfile>());
        }

        /// <summary>
        /// Registers a manager under its SessionID and starts or restarts its idle timer.
        /// Re-registering the same instance changes nothing but the timer.
        /// </summary>
        private static void AddFenvaVikManager(FenvaVikManager manager)
        {
            var sessionID = manager.SessionID;

            if (_fenvaVikManagers.ContainsKey(sessionID))
            {
                var oldManager = _fenvaVikManagers[sessionID];
                // A different instance already holding the key is disposed first. Its Dispose
                // removes the key and disconnects that old session.
                if (oldManager != manager)
                {
                    oldManager.Dispose();
                    // The indexer re-adds the key that the old instance's Dispose has just
                    // removed, so the new manager ends up registered.
                    _fenvaVikManagers[sessionID] = manager;
                }
            }
            else
            {
                _fenvaVikManagers.TryAdd(sessionID, manager);
            }

            // Starts the idle timer on first registration; for non-keep-alive sessions it restarts
            // the countdown.
            manager.LastActivity();
        }


        /// <summary>
        /// Returns null for a null or empty ID, for an unknown ID, or for an instance that is being
        /// disposed. Each successful lookup counts as activity and so postpones cleanup.
        /// </summary>
        public static FenvaVikManager GetFenvaVikManager(string SessionID)
        {
            if (string.IsNullOrEmpty(SessionID))
                return null;


            FenvaVikManager manager;
            if (_fenvaVikManagers.TryGetValue(SessionID, out manager))
            {
                if (!manager.LastActivity())
                    return null;

                return manager; ;
            }

            return null;
        }

        /// <summary>
        /// TryRemove lets only one caller take the entry, so concurrent removals disconnect the
        /// session once. An unknown ID does nothing.
        /// </summary>
        public static void RemoveFenvaVikManager(string SessionID)
        {
            FenvaVikManager manager;

            if (_fenvaVikManagers.TryRemove(SessionID, out manager) && manager != null)
            {
                // Disconnect stops the timer, logs out and disposes the manager.
                // TzUtils.ClearMemory runs only after that.
                manager.Disconnect();
                manager = null;
                TzUtils.ClearMemory();
            }
        }

        public FenvaVikManager()
        {
            KeepAlive = false;
        }

        /// <summary>
        /// Returns false once disposing has begun. The first call creates the timer, with period
        /// TokenExpirationMilliSeconds for keep-alive sessions and CleanDelay otherwise. Later
        /// calls restart only non-keep-alive timers, so a keep-alive session runs on its fixed
        /// schedule from the first activity. Example: without KeepAlive, activity at minute 0 and
        /// minute 20 moves cleanup to minute 50.
        /// </summary>
        private bool LastActivity()
        {
            lock (syncTimer)
            {
                if (_isDisposing)
                    return false;

                if (_timer == null)
                {
                    if (KeepAlive)
                        _timer = new TimerEx(Clean, GlobalSettings.TokenExpirationMilliSeconds, GlobalSettings.TokenExpirationMilliSeconds, null, null, false);
                    else
                        _timer = new TimerEx(Clean, CleanDelay, CleanDelay, null, null, false);
                }
                else if (!KeepAlive)
                {
                    // Change restarts the countdown from now, so each lookup grants a full 30
                    // minutes again.
                    _timer.Change(CleanDelay, CleanDelay);
                }

                return true;
            }
        }

        /// <summary>
        /// Timer callback that ends the session by removing it from the registry. If another thread
        /// holds syncTimer, this tick is skipped and the next tick tries again. Disconnect locks
        /// syncTimer again on this same thread, which Monitor allows because it is reentrant.
        /// Exceptions are logged instead of rethrown because nothing on the timer thread would
        /// catch them.
        /// </summary>
        private void Clean(Object state)
        {
            try
            {
                if (Monitor.TryEnter(syncTimer))
                {
                    try
                    {
                        RemoveFenvaVikManager(SessionID);
                    }
                    finally
                    {
                        Monitor.Exit(syncTimer);
                    }
                }

            }
            catch (Exception ex)
            {
                TzTypesSettings.OnLogException("FenvaVikManager.CleanObbenixManagers", ex, true);
            }

        }

        /// <summary>
        /// Sets the flag before removal so that concurrent GetFenvaVikManager calls get null
        /// instead of a manager about to be logged out.
        /// </summary>
        public void Dispose()
        {
            _isDisposing = true;
            RemoveFenvaVikManager(SessionID);
        }

        /// <summary>
        /// Reuses an existing RestClientManager after logging it out, or creates one. applicationId
        /// therefore takes effect only on the first Connect. The instance is registered only when
        /// login succeeds, and message carries the manager's text either way.
        /// </summary>
        public bool Connect(string serverIP, string userName, string password, bool useSSL, string applicationId, bool keepAlive, out string message)
        {
            if (_manager == null)
                _manager = new RestClientManager(applicationId);
            else
                _manager.Logout2();

            _manager.UseSSL = useSSL;
            // Set before AddFenvaVikManager so that LastActivity picks the matching timer period
            // when it creates the timer.
            this.KeepAlive = keepAlive;

            bool success = _manager.ConnectAndLogin(serverIP, userName, password, out message);

            if (success)
            {
                // The plain password is copied character by character into a new SecureString,
                // then sealed read-only so it cannot be altered afterwards.
                _password = new SecureString();

                foreach (char ch in password)
                    _password.AppendChar(ch);

                _password.MakeReadOnly();

                AddFenvaVikManager(this);
            }

            return success;
        }

        /// <summary>
        /// Returns false if Connect never ran. Otherwise it logs in again with the server address,
        /// SSL flag, application ID and KeepAlive of the current manager. NetworkCredential turns
        /// the stored SecureString back into a plain string for Connect.
        /// </summary>
        public bool TryReconnect(string userName)
        {
            if (_manager == null)
                return false;

            var password = new System.Net.NetworkCredential(userName, _password).Password;

            string message;
            return Connect(_manager.ServerAddress, userName, password, _manager.UseSSL, _manager.ApplicationId, KeepAlive, out message);
        }
        /// <summary>
        /// Stops the timer under syncTimer so no further tick fires, then logs out and disposes the
        /// manager. A second call finds both fields null and does nothing.
        /// </summary>
        public void Disconnect()
        {
            lock (syncTimer)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }

            }
            if (_manager != null)
            {
                _manager.Logout2();
                _manager.Dispose();
                _manager = null;
            }
        }

        /// <summary>
        /// Locks the shared UserAccounts list because LoadUserAccounts refills manager state that
        /// GetUserAccounts reads too. Any nonzero code throws, and only group names are projected.
        /// </summary>
        public IList<UserGroup> GetUserGroups()
        {
            lock (_manager.UserAccounts)
            {
                var success = _manager.LoadUserAccounts();

                if (success != 0)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                return _manager.UserGroups.Select(x => new UserGroup { name = x.Name }).ToList();
            }
        }

        /// <summary>
        /// Builds the access tree for one user group. The first loop creates one AccessAreaGroup
        /// per group area and nests it under its parent. The second loop hangs every access area
        /// under its group, with rights decoded from the TzAccessMethod bits.
        /// </summary>
        public UserGroupDetails GetUserGroupDetails(string name)
        {
            var success = _manager.GetUserGroup(name, out var sars);

            if (success != 0)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            var result = new UserGroupDetails { name = name };
            var dict = new Dictionary<TzGroupAccessArea, AccessAreaGroup>();
            // Distinct: die Aliase der Enums (z.B. Budgeting = BUDGETING) liefert GetValues ein zweites Mal
            foreach (TzGroupAccessArea accessArea in Enum.GetValues(typeof(TzGroupAccessArea)).Cast<TzGroupAccessArea>().Distinct())
            {
                // None and EndOfGroups are not real groups, so they get no node.
                switch (accessArea)
                {
                    case TzGroupAccessArea.None:
                    case TzGroupAccessArea.EndOfGroups:
                        continue;
                }

                // sars is indexed by both TzGroupAccessArea and TzAccessArea values; each lookup
                // expects an entry for every enum value that reaches it.
                var sarGroup = sars[accessArea];
                var group = new AccessAreaGroup
                {
                    id = (int)accessArea,
                    localizedName = sarGroup.Name,
                    name = accessArea.ToString().ToLower(),
                };
                // Recorded before any child is processed, so later groups and access areas can
                // find this node by its enum value.
                dict.Add(accessArea, group);
                if (sarGroup.ParentGroupArea == TzGroupAccessArea.None)
                {
                    result.groups.Add(group);
                    continue;
                }

                // A parent must come earlier in enum order than its child, otherwise the
                // dictionary lookup throws KeyNotFoundException.
                var parent = dict[sarGroup.ParentGroupArea];
                if (parent.groups == null)
                    parent.groups = new List<AccessAreaGroup>();
                parent.groups.Add(group);
            }

            foreach (TzAccessArea accEnum in Enum.GetValues(typeof(TzAccessArea)).Cast<TzAccessArea>().Distinct())
            {
                switch (accEnum)
                {
                    case TzAccessArea.None:
                        continue;
                }
                var sar = sars[accEnum];

               
                var access = new AccessArea
                {
                    id = (int)accEnum,
                    localizedName = sar.GetAreaName(),
                    name = accEnum.ToString().ToLower(),
                };

                // Simple areas carry only the Full bit. Others split into four flags, so access =
                // Read | Update gives read and update true and create and delete false.
                if (sar.IsSimple)
                {
                    // Convert.ToBoolean on the masked enum is true for any nonzero result.
                    access.allowed = Convert.ToBoolean(sar.access & TzAccessMethod.Full);                    
                }
                else
                {
                    access.read = Convert.ToBoolean(sar.access & TzAccessMethod.Read);
                    access.create = Convert.ToBoolean(sar.access & TzAccessMethod.Create);
                    access.update = Convert.ToBoolean(sar.access & TzAccessMethod.Update);
                    access.delete = Convert.ToBoolean(sar.access & TzAccessMethod.Delete);
                }

                // Every access area's group must have been built in the first loop. Lists are
                // created on first use, so a group with no areas keeps areas null.
                var group = dict[sar.GroupAccessArea];
                if (group.areas == null)
                    group.areas = new List<AccessArea>();
                group.areas.Add(access);
            }

            return result;
        }

        /// <summary>
        /// Uses the same lock and reload as GetUserGroups, then maps the whole account list.
        /// </summary>
        public IList<UserAccount> GetUserAccounts()
        {
            lock (_manager.UserAccounts)
            {
                var success = _manager.LoadUserAccounts();

                if (success != 0)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                return Mapper.Map<IList<DradaVel.UserAccount>, IList<UserAccount>>(_manager.UserAccounts);
            }
        }

        /// <summary>
        /// Maps the manager's cached account without reloading it. Call GetUserProfile for fresh
        /// data.
        /// </summary>
        public UserAccount UserAccount
        {
            get
            {
                return Mapper.Map<DradaVel.UserAccount, UserAccount>(_manager.UserAccount);
            }
        }

        /// <summary>
        /// Maps the model onto a new API account and passes it to the server; any nonzero code
        /// throws.
        /// </summary>
        public void SaveUserProfile(UserAccount userAccount)
        {
            DradaVel.IUserAccount userAccountAPI = Mapper.Map<UserAccount, DradaVel.UserAccount>(userAccount);
            var success = _manager.SaveUserProfile(userAccountAPI);

            if (success != 0)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Reloads the profile with a null argument and then reads it back through the UserAccount
        /// property.
        /// </summary>
        public UserAccount GetUserProfile()
        {
            var success = _manager.LoadUserProfile(null);

            if (success != 0)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return UserAccount;
        }
        /// <summary>
        /// Sends the old and new password to the server; any nonzero code throws.
        /// </summary>
        public void ChangePassword(string oldPassword, string newPassword)
        {
            var success = _manager.ChangeUserPassword(oldPassword, newPassword);

            if (success != 0)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// fiscalYearFID comes from the manager's current fiscal year when its ID is not -1,
        /// otherwise from the last year in the client's list. Otherwise it keeps the mapped value.
        /// Example: no year is selected and the years have IDs 3, 5 and 8, so fiscalYearFID is 8.
        /// </summary>
        public Client Client
        {
            get
            {
                var client = Mapper.Map<DradaVel.Client, Client>(_manager.Client);

                if (_manager.FiscalYear.ID != -1)
                {
                    client.fiscalYearFID = _manager.FiscalYear.ID;
                }
                else if (_manager.Client.FiscalYears.Count > 0)
                {
                    client.fiscalYearFID = _manager.Client.FiscalYears[_manager.Client.FiscalYears.Count - 1].ID;
                }

                return client;

            }
        }

        /// <summary>
        /// Looks the client up by numeric ID and makes it the session's global client; any non-OK
        /// code throws.
        /// </summary>
        public void SetCurrentClient(int id)
        {
            var client = _manager.FindClient(id);
            var success = _manager.SetGlobalClient(client);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Same as the int overload, but the lookup key is the client's Guid.
        /// </summary>
        public void SetCurrentClient(Guid id)
        {
            var client = _manager.FindClient(id);
            var success = _manager.SetGlobalClient(client);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// For clients guarded by a password, which is passed to the manager together with the
        /// found client.
        /// </summary>
        public void SetProtectedGlobalClient(int id, string password)
        {

            var client = _manager.FindClient(id);
            var success = _manager.SetProtectedGlobalClient(client, password);
            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        public void SetProtectedGlobalClient(Guid id, string password)
        {
            var client = _manager.FindClient(id);
            var success = _manager.SetProtectedGlobalClient(client, password);
            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Replaces the current client's entry with the Client property, so that entry carries the
        /// fiscalYearFID chosen there while the other clients keep their mapped values.
        /// </summary>
        public IList<Client> Clients
        {
            get
            {
                var clients = Mapper.Map<IList<DradaVel.Client>, IList<Client>>(_manager.Clients);

                if (_manager.Client != null && _manager.Client.ID != -1)
                {
                    var index = -1;
                    for (int i = 0; i < clients.Count; i++)
                    {
                        if (clients[i].id == _manager.Client.ID)
                        {
                            index = i;
                            break;
                        }
                    }


                    clients[index] = Client;
                }

                return clients;
            }
        }

        /// <summary>
        /// Maps back the same API object that SaveClient received, so any values the save writes
        /// into it reach the caller.
        /// </summary>
        public Client SaveClient(Client client)
        {
            DradaVel.Client clientAPI = Mapper.Map<Client, DradaVel.Client>(client);

            TzCommandError success = _manager.SaveClient(clientAPI);

            if (success != 0)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Client, Client>(clientAPI);
        }

        public FiscalYear FiscalYear
        {
            get
            {
                // Maps the session's currently selected fiscal year without reloading it.
                return Mapper.Map<DradaVel.FiscalYear, FiscalYear>(_manager.FiscalYear);
            }
        }

        /// <summary>
        /// Maps the model to an API fiscal year and makes it the session's global year.
        /// </summary>
        public void SetCurrentFiscalYearClient(FiscalYear fiscalYear)
        {
            var year = Mapper.Map<NorteNix.Models.FiscalYear, DradaVel.FiscalYear>(fiscalYear);
            var success = _manager.SetGlobalFiscalYear(year);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Loads the fiscal years into the current client object, then maps that client's list.
        /// </summary>
        public IList<FiscalYear> GetFiscalYears()
        {

            var success = _manager.LoadFiscalYears(_manager.Client);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.FiscalYear>, IList<FiscalYear>>(_manager.Client.FiscalYears);
        }

        /// <summary>
        /// Like the other by-ID helpers, it reloads the full list and returns a result only when
        /// exactly one item matches. Zero or duplicate matches give null.
        /// </summary>
        public FiscalYear GetFiscalYear(int id)
        {

            var years = GetFiscalYears().Where(i => i.id == id).ToList();

            if (years.Count != 1)
                return null;

            return years[0];
        }

        /// <summary>
        /// Sends a stub that carries only the ID. CannotDelete gives false, any other failure
        /// throws.
        /// </summary>
        public bool DeleteFiscalYear(int id)
        {
            var fiscal = new DradaVel.FiscalYear { ID = id };
            var success = _manager.DeleteFiscalYear(fiscal);

            if (success == TzCommandError.CannotDelete)
                return false;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return true;
        }

        /// <summary>
        /// The object passed to SaveFiscalYear is mapped back, so any values the save writes into
        /// it are returned.
        /// </summary>
        public FiscalYear SaveFiscalYear(FiscalYear fiscalYear)
        {
            var fiscal = Mapper.Map<FiscalYear, DradaVel.FiscalYear>(fiscalYear);
            var success = _manager.SaveFiscalYear(fiscal);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.FiscalYear, FiscalYear>(fiscal);
        }

        public Defaults Defaults
        {
            get
            {
                // Maps the manager's cached defaults without reloading them.
                return Mapper.Map<DradaVel.Defaults, Defaults>(_manager.Defaults);
            }
        }

        /// <summary>
        /// Reads one named user setting; any non-OK code throws, including for an unknown name.
        /// </summary>
        public string GetCustomSettings(string name)
        {
            string value = string.Empty;
            var success = _manager.GetUserCustomSettings(name, out value);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return value;
        }
        /// <summary>
        /// Returns the names of the stored user settings as the manager reports them.
        /// </summary>
        public string[] GetCustomSettingsList()
        {
            string[] value = null;
            var success = _manager.GetUserCustomSettingsList(out value);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return value;
        }

        /// <summary>
        /// Stores the settings text under the given name for the current user.
        /// </summary>
        public void SaveCustomSettings(string name, string settings)
        {
            var success = _manager.SaveUserCustomSettings(name, settings);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// CannotDelete gives false, other failures throw.
        /// </summary>
        public bool DeleteCustomSettings(string name)
        {
            var success = _manager.DeleteUserCustomSettings(name);

            if (success == TzCommandError.CannotDelete)
                return false;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return true;
        }

        /// <summary>
        /// Converts between the manager's numeric LocalizationID and a two-letter code. Unknown
        /// values fall back to English in both directions.
        /// </summary>
        public string Localization
        {
            get
            {
                return GetLocalization(_manager.LocalizationID);
            }
            set
            {
                // A null value throws NullReferenceException, because GetLocalization lower-cases
                // it first.
                _manager.LocalizationID = GetLocalization(value);
            }
        }

        /// <summary>
        /// Reloads the manager's transaction list and maps all of it.
        /// </summary>
        public IList<Transaction> GetTransactions()
        {
            var trans = new DradaVel.Transaction();
            var success = _manager.LoadTransactions();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Transaction>, IList<Transaction>>(_manager.Transactions);
        }

        /// <summary>
        /// Loads by ID into a stub object. TransactionNotFound gives null instead of an exception.
        /// </summary>
        public Transaction GetTransaction(Guid id)
        {
            var trans = new DradaVel.Transaction();
            trans.ID = id;

            var success = _manager.LoadTransaction(trans);

            if (success == TzCommandError.TransactionNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Transaction, Transaction>(trans);
        }

        /// <summary>
        /// Finds a transaction by document number. Besides not-found, a transaction flagged
        /// IsDeleted also gives null.
        /// </summary>
        public Transaction GetTransaction(int docNum)
        {
            DradaVel.Transaction trans;

            var success = _manager.FindTransaction(docNum, out trans);
            if (success == TzCommandError.TransactionNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            if (trans.IsDeleted)
                return null;

            return Mapper.Map<DradaVel.Transaction, Transaction>(trans);
        }

        /// <summary>
        /// The mapped object is saved and then mapped back, so any values the save writes into it
        /// are returned.
        /// </summary>
        public Transaction SaveTransaction(Transaction transaction)
        {
            var trans = Mapper.Map<Transaction, DradaVel.Transaction>(transaction);
            var success = _manager.SaveTransaction(trans);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Transaction, Transaction>(trans);
        }
        /// <summary>
        /// The stub is identified through its Guid property, not ID, and wrapped in a one-item
        /// list. deleteDoc is passed on unchanged, null included.
        /// </summary>
        public void DeleteTransaction(Guid id, bool? deleteDoc)
        {
            var trans = new DradaVel.Transaction();
            trans.Guid = id;
            var success = _manager.DeleteTransactions(new DradaVel.DataRowList<DradaVel.Transaction> { trans }, deleteDoc);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

        }


        /// <summary>
        /// Looks the VAT code up with FindVAT and lets FillVATPostingAmount fill a fresh posting
        /// from the two gross amounts and the inclusive flag.
        /// </summary>
        public Posting GetVatPosting(string vatCode, decimal grossAmount, decimal grossFcAmount, bool isInclusive)
        {
            var vat = _manager.FindVAT(vatCode);
            var posting = new DradaVel.Posting();
            _manager.FillVATPostingAmount(posting, vat, grossAmount, grossFcAmount, isInclusive);

            return Mapper.Map<DradaVel.Posting, Posting>(posting);
        }

        /// <summary>
        /// Builds a posting from partial input. It fills whichever of exchange rate, amount and FC
        /// amount is missing, then applies VAT. An unknown account code gives null. Example: no
        /// account, no amounts, no rate and no VAT code give rate 1, Amount 0 and FcAmount 0.
        /// </summary>
        public Posting CreatePosting(DateTime? date, string accountCode, decimal? amount, decimal? fcAmount, decimal? exchangeRate, string vatCode, bool? isInclusive)
        {
            var posting = new DradaVel.Posting();

            DradaVel.Account account = null;
            Currency currency = null;
            if (!string.IsNullOrWhiteSpace(accountCode))
            {
                account = _manager.FindAccount(accountCode);
                if (account == null)
                    return null; // error 
                posting.AccountFID = account.ID;

                // The account's currency is priced for the posting date through GetCurrencies.
                // Without an account, currency stays null and every calculation below uses unit 1.
                currency = GetCurrencies(date).SingleOrDefault(c => c.id == account.CurrencyFID);
            }

            if (!exchangeRate.HasValue)
            {
                // With both amounts given, the rate is derived from them. Otherwise the currency's
                // rate is used, or 1 when there is no currency.
                if (amount.HasValue && fcAmount.HasValue)
                    exchangeRate = TzFormat.CalcRate(amount.Value, fcAmount.Value, currency?.unit ?? 1, 1);
                else
                    exchangeRate = currency?.rate ?? 1;
            }

            if (amount.HasValue)
            {
                if (!fcAmount.HasValue)
                    fcAmount = TzFormat.CalcFCAmount(amount.Value, exchangeRate.Value, currency?.unit ?? 1);
            }
            else if (fcAmount.HasValue)
            {
                // Only an FC amount was given, so the amount is calculated from it, using the
                // client's IsKCSwissRounded setting.
                amount = TzFormat.CalcAmount(fcAmount.Value, exchangeRate.Value, currency?.unit ?? 1, _manager.Client.IsKCSwissRounded);
            }

            posting.ExchangeRate = exchangeRate.GetValueOrDefault(1);
            posting.Amount = amount.GetValueOrDefault();
            // When no FC amount is given or derived, FcAmount takes the final Amount.
            posting.FcAmount = fcAmount ?? posting.Amount;

            // Only null falls back to the account's VAT code. An empty string means no VAT at all.
            if (vatCode == null && account != null)
                vatCode = account.VATCode;

            if (!string.IsNullOrEmpty(vatCode))
            {
                // Without a date, the VAT rate is looked up at the start of the manager's current
                // VAT period.
                var vatApi = _manager.FindVATByDate(vatCode, date ?? _manager.VatPeriod.DateFrom);
                if (vatApi != null)
                {
                    // When the VAT code books to this very account, the whole posting is VAT at
                    // 100 percent. Otherwise FillVATPostingAmount splits it. Without an account,
                    // -1 is compared.
                    if (vatApi.AccountFID == (account?.ID ?? -1))
                    {
                        posting.VatAmount = posting.Amount;
                        posting.VatFcAmount = posting.FcAmount;
                        posting.VatPercent = 100;
                        posting.VatFID = vatApi.ID;
                    }
                    else
                        _manager.FillVATPostingAmount(posting, vatApi, posting.Amount, posting.FcAmount, isInclusive);
                }
            }

            return Mapper.Map<DradaVel.Posting, Posting>(posting);
        }

        /// <summary>
        /// Fills a new list through GetAccounts rather than a list cached on the manager, then maps
        /// it.
        /// </summary>
        public IList<Account> GetAccounts()
        {
            var accounts = new DradaVel.DataRowList<DradaVel.Account>();
            var success = _manager.GetAccounts(accounts);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Account>, IList<Account>>(accounts);
        }

        /// <summary>
        /// Reloads every account and returns the single match by ID, or null when none or several
        /// match.
        /// </summary>
        public Account GetAccount(int id)
        {
            var accounts = GetAccounts().Where(i => i.id == id).ToList();

            if (accounts.Count != 1)
                return null;

            return accounts[0];
        }
        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public Account GetAccount(string code)
        {
            var accounts = GetAccounts().Where(i => i.code == code).ToList();

            if (accounts.Count != 1)
                return null;

            return accounts[0];
        }

        /// <summary>
        /// Returns the top-level nodes of one chart of accounts: the first COA for id -1, otherwise
        /// the COA with that ID, and null when none has it. The lock keeps LoadCOATree from
        /// refilling COAs while they are read.
        /// </summary>
        public IList<COATreeView> GetCOATreeViews(int id = -1)
        {
            lock (_manager.COAs.SyncRoot)
            {
                var successCOA = _manager.LoadCOATree();

                if (successCOA != TzCommandError.OK)
                    throw new DradaVelException(successCOA, _manager.GetErrorMessage(successCOA));

                DradaVel.COA coaApi = null;
                if (id == -1)
                {
                    coaApi = _manager.COAs[0];
                }
                else
                {
                    foreach (var c in _manager.COAs)
                    {
                        if (c.ID == id)
                        {
                            coaApi = c;
                            break;
                        }
                    }
                }

                if (coaApi == null)
                    return null;

                return Mapper.Map<IList<DradaVel.COATreeView>, IList<COATreeView>>(coaApi.Nodes);
            }
        }

        /// <summary>
        /// Searches every COA depth first and maps the first node whose ID matches. Null when no
        /// COA has it.
        /// </summary>
        public COATreeView GetCOATreeView(int id)
        {
            lock (_manager.COAs.SyncRoot)
            {
                var success = _manager.LoadCOATree();

                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                foreach (var c in _manager.COAs)
                {
                    var node = FindCOATreeView(c.Nodes, (coaView) => coaView.ID == id);

                    if (node != null)
                    {
                        return Mapper.Map<DradaVel.COATreeView, COATreeView>(node);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Same search as the ID overload, with a case-sensitive code comparison.
        /// </summary>
        public COATreeView GetCOATreeView(string code)
        {
            lock (_manager.COAs.SyncRoot)
            {
                var success = _manager.LoadCOATree();

                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                foreach (var c in _manager.COAs)
                {
                    var node = FindCOATreeView(c.Nodes, (coaView) => coaView.Code == code);

                    if (node != null)
                    {
                        return Mapper.Map<DradaVel.COATreeView, COATreeView>(node);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Pre-order depth-first search: a node is tested before its children, and a subtree is
        /// finished before its next sibling. Example: for roots A (child B with child C) and D, the
        /// order is A, B, C, D.
        /// </summary>
        private DradaVel.COATreeView FindCOATreeView(IList<DradaVel.COATreeView> coaTreeViews, Func<DradaVel.COATreeView, bool> searchPredicate)
        {
            foreach (var coaTreeView in coaTreeViews)
            {
                if (searchPredicate(coaTreeView))
                {
                    return coaTreeView;
                }

                var node = FindCOATreeView(coaTreeView.Nodes, searchPredicate);

                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts a tree item when coaTreeView.id is -1, otherwise updates the item with that ID
        /// in the first COA. It can also move the item under a group, then saves and clears the
        /// manager's balance cache.
        /// </summary>
        public COATreeView SaveCOATreeView(COATreeView coaTreeView, string groupCode)
        {
            lock (_manager.COAs.SyncRoot)
            {
                DradaVel.COATreeView coaApi = null;

                _manager.LoadCOATree();

                // Writes the master COA's ID, or -1 when there is none, back into the caller's
                // object.
                if (coaTreeView.coaFID < 1)
                {
                    // we save the cona in the master coa, otherwise we must give the coa-ID in the COATreeView.coaFID
                    coaTreeView.coaFID = _manager.COAs.SingleOrDefault(c => c.IsMaster)?.ID ?? -1;
                }

                bool isInsert = coaTreeView.id == -1;

                // update case
                if (!isInsert)
                {
                    // SingleOrDefault throws if two items share the ID. No match throws "Can't
                    // find coa item".
                    coaApi = _manager.COAs[0].TreeItems.SingleOrDefault(ctv => ctv.ID == coaTreeView.id);
                    if (coaApi == null)
                    {
                        throw new DradaVelException("Can't find coa item");
                    }

                    // Maps the model onto the loaded object, so fields the mapping does not set
                    // keep their stored values.
                    Mapper.Map<COATreeView, DradaVel.COATreeView>(coaTreeView, coaApi);

                    if (coaTreeView.account != null && coaApi.Account != null)
                        Mapper.Map<Account, DradaVel.Account>(coaTreeView.account, coaApi.Account);
                }
                else
                {
                    // insert case
                    coaApi = Mapper.Map<COATreeView, DradaVel.COATreeView>(coaTreeView);
                }

                // set group if available
                if (!string.IsNullOrWhiteSpace(groupCode))
                {
                    var group = _manager.COAs[0].TreeItems.SingleOrDefault(ctv => ctv.Code == groupCode);
                    if (group?.Type == (int)TzCOAType.Group)
                    {
                        coaApi.GroupID = group.ID;
                        // The item is parented to the group's last child, or to the group itself
                        // when it has none. Example: group 40 with children 41 and 42 gives
                        // ParentID 42; an empty group gives 40.
                        coaApi.ParentID = group.Nodes.LastOrDefault()?.ID ?? group.ID;
                    }
                }

                var success = _manager.SaveCOATreeView(coaApi);
                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                // Cleared after a successful save so later balance reads are computed again.
                _manager.ResetBalancesCache();
                return Mapper.Map<DradaVel.COATreeView, COATreeView>(coaApi);
            }
        }

        /// <summary>
        /// Any failure, not only a missing item, is reported with HttpStatusCode.NotFound.
        /// </summary>
        public void DeleteCOATreeView(int id)
        {
            var coaView = new DradaVel.COATreeView(null) { ID = id };
            var success = _manager.DeleteCOATreeView(coaView);

            if (success != TzCommandError.OK)
                throw new DradaVelException(HttpStatusCode.NotFound, success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Only the load happens inside the lock; the COAs are mapped after it is released.
        /// </summary>
        public IList<COA> GetCOAs()
        {
            lock (_manager.COAs.SyncRoot)
            {
                var success = _manager.LoadCOATree();

                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));
            }

            return Mapper.Map<IList<DradaVel.COA>, IList<COA>>(_manager.COAs);
        }

        /// <summary>
        /// Returns the single COA with this ID, or null when none or several match.
        /// </summary>
        public COA GetCOA(int id)
        {
            var coas = GetCOAs().Where(i => i.id == id).ToList();

            if (coas.Count != 1)
                return null;

            return coas[0];
        }

        /// <summary>
        /// Maps the model to an API COA, saves it and maps back the same object the save received.
        /// </summary>
        public COA SaveCOA(COA coa)
        {
            var coaAPI = Mapper.Map<COA, DradaVel.COA>(coa);
            var success = _manager.SaveCOA(coaAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.COA, COA>(coaAPI);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteCOA(int id)
        {
            var coaApi = new DradaVel.COA() { ID = id };
            var success = _manager.DeleteCOA(coaApi);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Flattens the COAViews of every chart of accounts into one list, in COA order.
        /// </summary>
        public IList<COAView> GetCOAViews()
        {
            lock (_manager.COAs.SyncRoot)
            {
                var success = _manager.LoadCOATree();

                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));

                var ret = new List<COAView>();
                foreach (var c in _manager.COAs)
                {
                    ret.AddRange(Mapper.Map<IList<DradaVel.COAView>, IList<COAView>>(c.COAViews));
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns the single view with this ID across all COAs, or null when none or several
        /// match.
        /// </summary>
        public COAView GetCOAView(int id)
        {
            var coaViews = GetCOAViews().Where(i => i.id == id).ToList();

            if (coaViews.Count != 1)
                return null;

            return coaViews[0];
        }

        /// <summary>
        /// Maps the model to an API view, saves it and maps the saved object back.
        /// </summary>
        public COAView SaveCOAView(COAView coaView)
        {
            var coaViewAPI = Mapper.Map<COAView, DradaVel.COAView>(coaView);
            var success = _manager.SaveCOAView(coaViewAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.COAView, COAView>(coaViewAPI);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteCOAView(int id)
        {
            var coaViewAPI = new DradaVel.COAView() { ID = id };
            var success = _manager.DeleteCOAView(coaViewAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Account areas are refreshed by loading the COA tree, so this holds the same lock as the
        /// tree readers.
        /// </summary>
        public IList<AccountArea> GetAccountAreas()
        {
            lock (_manager.COAs.SyncRoot)
            {
                var success = _manager.LoadCOATree();

                if (success != TzCommandError.OK)
                    throw new DradaVelException(success, _manager.GetErrorMessage(success));
                return Mapper.Map<IList<DradaVel.AccountArea>, IList<AccountArea>>(_manager.AccountAreas);
            }
        }

        /// <summary>
        /// Returns the single account area with this ID, or null when none or several match.
        /// </summary>
        public AccountArea GetAccountArea(int id)
        {
            var accountAreas = GetAccountAreas().Where(i => i.id == id).ToList();

            if (accountAreas.Count != 1)
                return null;

            return accountAreas[0];
        }

        /// <summary>
        /// Maps the model to an API account area, saves it and maps the saved object back.
        /// </summary>
        public AccountArea SaveAccountArea(AccountArea accountArea)
        {
            var accAreaApi = Mapper.Map<AccountArea, DradaVel.AccountArea>(accountArea);
            var success = _manager.SaveAccountArea(accAreaApi);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.AccountArea, AccountArea>(accAreaApi);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteAccountArea(int id)
        {
            var accountAreaApi = new DradaVel.AccountArea() { ID = id };
            var success = _manager.DeleteAccountArea(accountAreaApi);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Reloads the manager's party list and maps all of it.
        /// </summary>
        public IList<Party> GetParties()
        {
            var success = _manager.LoadParties();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Party>, IList<Party>>(_manager.Parties);
        }

        /// <summary>
        /// Loads by ID into a stub object. PartyNotFound gives null.
        /// </summary>
        public Party GetParty(int id)
        {
            DradaVel.Party party = new DradaVel.Party();
            party.ID = id;

            var success = _manager.LoadParty(party);

            if (success == TzCommandError.PartyNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Party, Party>(party);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteParty(int id)
        {
            DradaVel.Party party = new DradaVel.Party();
            party.ID = id;

            var success = _manager.DeleteParty(party);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// The person role is forced to Party. For an existing ID the stored party is loaded first
        /// and its Person.ID copied, so the save updates the existing person instead of adding one.
        /// An ID of 0 or less is saved as new, and a positive ID that is not found gives null.
        /// </summary>
        public Party SaveParty(Party party)
        {
            var partyAPI = Mapper.Map<Party, DradaVel.Party>(party);
            partyAPI.Person.PersonRole = TzPersonRole.Party;

            if (partyAPI.ID > 0)
            {
                DradaVel.Party dummy = new DradaVel.Party();
                dummy.ID = partyAPI.ID;
                var successOld = _manager.LoadParty(dummy);

                if (successOld == TzCommandError.PartyNotFound)
                    return null;

                if (successOld != TzCommandError.OK)
                    throw new DradaVelException(successOld, _manager.GetErrorMessage(successOld));

                partyAPI.Person.ID = dummy.Person.ID;
            }

            var success = _manager.SaveParty(partyAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Party, Party>(partyAPI);
        }

        /// <summary>
        /// Finds a party by its party number. PartyNotFound gives null.
        /// </summary>
        public Party GetPartyByPartyNum(int partyNum)
        {
            DradaVel.Party party;

            var success = _manager.FindParty(partyNum, out party);
            if (success == TzCommandError.PartyNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Party, Party>(party);
        }

        /// <summary>
        /// Finds a party by its free-form party number. PartyNotFound gives null.
        /// </summary>
        public Party GetPartyByFreePartyNum(string freePartyNum)
        {
            DradaVel.Party party;

            var success = _manager.FindFreeParty(freePartyNum, out party);
            if (success == TzCommandError.PartyNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Party, Party>(party);
        }

        /// <summary>
        /// The debtor is identified by its party, not by its own ID.
        /// </summary>
        public void DeleteDebtor(int partyFID)
        {
            var debtorAPI = new DradaVel.Debtor();
            debtorAPI.PartyFID = partyFID;

            var success = _manager.DeleteDebtor(debtorAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Saves the debtor role of an existing party. The party must load, otherwise even a
        /// not-found code throws. If the party already has a debtor, its debtor ID and person ID
        /// are reused so the save updates it; otherwise a new debtor is inserted.
        /// </summary>
        public Debtor SaveDebtor(Debtor debtor)
        {
            var debtorAPI = Mapper.Map<Debtor, DradaVel.Debtor>(debtor);
            debtorAPI.Person.PersonRole = TzPersonRole.Debtor;
            debtorAPI.Person.PartyFID = debtorAPI.PartyFID;

            DradaVel.Party party = new DradaVel.Party();
            party.ID = debtorAPI.PartyFID;
            var success = _manager.LoadParty(party);
            
            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            if (party.IsHaveDebtor)
            {
                debtorAPI.ID = party.Debtor.ID;
                debtorAPI.Person.ID = party.Debtor.Person.ID;
            }

            success = _manager.SaveDebtor(debtorAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Debtor, Debtor>(debtorAPI);
        }

        /// <summary>
        /// The creditor is identified by its party, not by its own ID.
        /// </summary>
        public void DeleteCreditor(int partyFID)
        {
            var creditor = new DradaVel.Creditor();
            creditor.PartyFID = partyFID;

            var success = _manager.DeleteCreditor(creditor);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Mirrors SaveDebtor for the creditor role: the party must load, and an existing
        /// creditor's IDs are reused so the save updates it.
        /// </summary>
        public Creditor SaveCreditor(Creditor creditor)
        {
            var creditorAPI = Mapper.Map<Creditor, DradaVel.Creditor>(creditor);
            creditorAPI.Person.PersonRole = TzPersonRole.Creditor;
            creditorAPI.Person.PartyFID = creditorAPI.PartyFID;

            DradaVel.Party party = new DradaVel.Party();
            party.ID = creditorAPI.PartyFID;
            var success = _manager.LoadParty(party);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            if (party.IsHaveCreditor)
            {
                creditorAPI.ID = party.Creditor.ID;
                creditorAPI.Person.ID = party.Creditor.Person.ID;
            }

            success = _manager.SaveCreditor(creditorAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Creditor, Creditor>(creditorAPI);
        }

        /// <summary>
        /// Loads every invoice into the manager's shared Invoices list and maps it.
        /// </summary>
        public IList<Invoice> GetInvoices()
        {
            var success = _manager.LoadInvoices();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Invoice>, IList<Invoice>>(_manager.Invoices);
        }

        /// <summary>
        /// debtorOrCreditor true asks for a debtor-side invoice and false for a creditor-side one.
        /// InvoiceNotFound gives null.
        /// </summary>
        public Invoice GetInvoice(Guid id, bool debtorOrCreditor)
        {
            var api = new DradaVel.Invoice();
            api.ID = id;
            api.PersonRole = debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor;
            var success = _manager.LoadInvoice(api);

            if (success == TzCommandError.InvoiceNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Invoice, Invoice>(api);
        }

        /// <summary>
        /// Finds an invoice by number on the side chosen by debtorOrCreditor. InvoiceNotFound gives
        /// null.
        /// </summary>
        public Invoice GetInvoiceByInvoiceNum(int invoiceNum, bool debtorOrCreditor)
        {
            DradaVel.Invoice invoice;

            var success = _manager.FindInvoice(invoiceNum, debtorOrCreditor, out invoice);
            if (success == TzCommandError.InvoiceNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Invoice, Invoice>(invoice);
        }

        /// <summary>
        /// partyFID -1 is passed through unchanged when no party is given. Not-found gives null.
        /// </summary>
        public Invoice GetInvoiceByFreeInvoiceNum(string freeInvoiceNum, bool debtorOrCreditor, int partyFID = -1)
        {
            DradaVel.Invoice invoice;

            var success = _manager.FindFreeInvoice(freeInvoiceNum, partyFID, debtorOrCreditor, out invoice);
            if (success == TzCommandError.InvoiceNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Invoice, Invoice>(invoice);
        }

        /// <summary>
        /// Not-found gives null, not an empty list.
        /// </summary>
        public IList<Invoice> GetInvoicesByFreeInvoiceNum(string freeInvoiceNum, bool debtorOrCreditor, int partyFID = -1)
        {
            IList<DradaVel.Invoice> invoices;

            var success = _manager.FindFreeInvoices(freeInvoiceNum, partyFID, debtorOrCreditor, out invoices);
            if (success == TzCommandError.InvoiceNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Invoice>, IList<Invoice>>(invoices);
        }

        /// <summary>
        /// Refills the same Invoices list as the parameterless overload, with the manager applying
        /// the side, open-only and date filters.
        /// </summary>
        public IList<Invoice> GetInvoices(bool isReceivables, bool onlyOpen, DateTime? dateFrom = null, DateTime? dateUntil = null, DateTime? valueDate = null)
        {
            var success = _manager.LoadInvoicesBy(isReceivables, onlyOpen, dateFrom, dateUntil, valueDate);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Invoice>, IList<Invoice>>(_manager.Invoices);
        }

        /// <summary>
        /// The party filter is applied after loading, to every invoice that matches the other
        /// criteria.
        /// </summary>
        public IList<Invoice> GetPartyInvoices(int partyID, bool isReceivables, bool onlyOpen, DateTime? dateFrom = null, DateTime? dateUntil = null, DateTime? valueDate = null)
        {
            return GetInvoices(isReceivables, onlyOpen, dateFrom, dateUntil, valueDate).Where(i => i.partyFID == partyID).ToList();
        }

        /// <summary>
        /// Maps the model to an API invoice, saves it and maps the saved object back.
        /// </summary>
        public Invoice SaveInvoice(Invoice invoice)
        {
            var invoiceApi = Mapper.Map<Invoice, DradaVel.Invoice>(invoice);
            var success = _manager.SaveInvoice(invoiceApi);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Invoice, Invoice>(invoiceApi);
        }

        /// <summary>
        /// Hands the raw QR bill text to the manager, which builds and saves the invoice.
        /// allowErrors turns any failure into null instead of an exception.
        /// </summary>
        public Invoice SaveQrBillInvoice(string qrbill, bool allowErrors = false)
        {
            var success = _manager.SaveQrBillInvoice(qrbill, out var invoice);

            if (success != TzCommandError.OK)
            {
                if (allowErrors)
                    return null;
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
            }

            return Mapper.Map<DradaVel.Invoice, Invoice>(invoice);
        }

        /// <summary>
        /// InvoiceNotFound gives false, other failures throw.
        /// </summary>
        public bool DeleteInvoice(Guid id)
        {
            var invoiceAPI = new DradaVel.Invoice();
            invoiceAPI.ID = id;
            var success = _manager.DeleteInvoice(invoiceAPI);

            if (success == TzCommandError.InvoiceNotFound)
                return false;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return true;
        }

        /// <summary>
        /// Pays an invoice in full in five steps: load the invoice, load its party, pick the pay
        /// method from the debtor or creditor side, find that method's bank account, then save a
        /// manual payment. A failed load throws, and Single throws unless exactly one pay method
        /// has the invoice's PayMethodFID.
        /// </summary>
        public Payment PayInvoiceById(Guid id, DateTime transactionDocDate)
        {

            // get Invoice
            var invoice = new DradaVel.Invoice();
            invoice.ID = id;
            var success = _manager.LoadInvoice(invoice);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            // get party
            var party = new DradaVel.Party();
            party.ID = invoice.PartyFID;
            success = _manager.LoadParty(party);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            // get paymethod
            var paymethod = (invoice.PersonRole == TzPersonRole.Debtor ? party.Debtor.PayMethods : party.Creditor.PayMethods)
                .Single(p => p.ID == invoice.PayMethodFID);

            success = _manager.LoadBankAccounts();
            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            // get BankAccount
            var bankAccount = _manager.BankAccounts.SingleOrDefault(ba => ba.ID == paymethod.BankAccountFID);

            var payment = new DradaVel.Payment();
            payment.PartyFID = invoice.PartyFID;
            payment.PersonRoleFID = invoice.PersonRoleFID;
            // Without a matching bank account the payment gets account -1.
            payment.AccountFID = bankAccount?.AccountFID ?? -1;

            payment.PayInvoice(invoice);
            // Set after PayInvoice so the caller's document date is the one that gets saved.
            payment.Transaction.DocDate = transactionDocDate;

            success = _manager.SaveManualPayment(payment);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Payment, Payment>(payment);
        }

        /// <summary>
        /// null loads payments of both sides through the parameterless overload; true or false
        /// passes the side to the manager.
        /// </summary>
        public IList<Payment> GetManualPayments(bool? debtorOrCreditor)
        {
            var success = TzCommandError.OK;
            if (debtorOrCreditor != null)
                success = _manager.LoadManualPayments(debtorOrCreditor.Value);
            else
                success = _manager.LoadManualPayments();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Payment>, IList<NorteNix.Models.Payment>>(_manager.ManualPayments);
        }

        /// <summary>
        /// Loads by ID on the side chosen by the flag. Not-found and payments flagged IsDeleted
        /// both give null.
        /// </summary>
        public Payment GetManualPayment(Guid id, bool debtorOrCreditor)
        {
            DradaVel.Payment payment = new DradaVel.Payment();
            payment.PersonRole = debtorOrCreditor ? TzPersonRole.Debtor : TzPersonRole.Creditor;
            payment.ID = id;
            var success = _manager.LoadManualPayment(payment);

            if (success == TzCommandError.PaymentNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            if (payment.IsDeleted)
                return null;

            return Mapper.Map<DradaVel.Payment, Payment>(payment);
        }

        /// <summary>
        /// Maps the model to an API payment, saves it and maps the saved object back.
        /// </summary>
        public Payment SaveManualPayment(Payment payment)
        {
            var paymentAPI = Mapper.Map<Payment, DradaVel.Payment>(payment);
            var success = _manager.SaveManualPayment(paymentAPI);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Payment, Payment>(paymentAPI);
        }

        /// <summary>
        /// PaymentNotFound gives false, other failures throw.
        /// </summary>
        public bool DeleteManualPayment(Guid id)
        {
            var paymentAPI = new DradaVel.Payment();
            paymentAPI.ID = id;
            var success = _manager.DeleteManualPayment(paymentAPI);

            if (success == TzCommandError.PaymentNotFound)
                return false;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return true;
        }

        /// <summary>
        /// Reloads the manager's interest list and maps all of it.
        /// </summary>
        public IList<Interest> GetInterests()
        {
            var success = _manager.LoadInterests();
            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Interest>, IList<Interest>>(_manager.Interests);
        }

        /// <summary>
        /// Returns the single interest with this ID, or null when none or several match.
        /// </summary>
        public Interest GetInterest(int id)
        {
            var interests = GetInterests().Where(i => i.id == id).ToList();

            if (interests.Count != 1)
                return null;

            return interests[0];
        }

        /// <summary>
        /// Reloads the manager's partner list and maps all of it.
        /// </summary>
        public IList<Partner> GetPartners()
        {
            var success = _manager.LoadPartners();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Partner>, IList<Partner>>(_manager.Partners);
        }

        /// <summary>
        /// Returns the single partner with this ID, or null when none or several match.
        /// </summary>
        public Partner GetPartner(int id)
        {
            var partners = GetPartners().Where(i => i.id == id).ToList();

            if (partners.Count != 1)
                return null;

            return partners[0];
        }

        /// <summary>
        /// Reloads the manager's depreciation list and maps all of it.
        /// </summary>
        public IList<Depreciation> GetDepreciations()
        {
            var success = _manager.LoadDepreciations();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Depreciation>, IList<Depreciation>>(_manager.Depreciations);
        }

        /// <summary>
        /// Returns the single depreciation with this ID, or null when none or several match.
        /// </summary>
        public Depreciation GetDepreciation(int id)
        {
            var depreciations = GetDepreciations().Where(i => i.id == id).ToList();

            if (depreciations.Count != 1)
                return null;

            return depreciations[0];
        }

        /// <summary>
        /// Reloads the manager's bank list and maps all of it.
        /// </summary>
        public IList<Bank> GetBanks()
        {
            var success = _manager.LoadBanks();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Bank>, IList<Bank>>(_manager.Banks);
        }

        /// <summary>
        /// Returns the single bank with this ID, or null when none or several match.
        /// </summary>
        public Bank GetBank(int id)
        {
            var banks = GetBanks().Where(i => i.id == id).ToList();

            if (banks.Count != 1)
                return null;

            return banks[0];
        }

        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public Bank GetBank(string code)
        {
            var banks = GetBanks().Where(i => i.code == code).ToList();

            if (banks.Count != 1)
                return null;

            return banks[0];
        }

        /// <summary>
        /// Maps the model to an API bank, saves it and maps the saved object back.
        /// </summary>
        public Bank SaveBank(Bank bank)
        {
            var api = Mapper.Map<Bank, DradaVel.Bank>(bank);
            var success = _manager.SaveBank(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Bank, Bank>(api);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteBank(int id)
        {
            var api = new DradaVel.Bank();
            api.ID = id;

            var success = _manager.DeleteBank(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Refills the manager's BankAccounts list, the same list PayInvoiceById searches.
        /// </summary>
        public IList<BankAccount> GetBankAccounts()
        {
            var success = _manager.LoadBankAccounts();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.BankAccount>, IList<BankAccount>>(_manager.BankAccounts);
        }

        /// <summary>
        /// Returns the single bank account with this ID, or null when none or several match.
        /// </summary>
        public BankAccount GetBankAccount(int id)
        {
            var bankAccounts = GetBankAccounts().Where(i => i.id == id).ToList();

            if (bankAccounts.Count != 1)
                return null;

            return bankAccounts[0];
        }

        /// <summary>
        /// Matches by name, case-sensitive; none or several matches give null.
        /// </summary>
        public BankAccount GetBankAccount(string name)
        {
            var bankAccounts = GetBankAccounts().Where(i => i.name == name).ToList();

            if (bankAccounts.Count != 1)
                return null;

            return bankAccounts[0];
        }

        /// <summary>
        /// Maps the model to an API bank account, saves it and maps the saved object back.
        /// </summary>
        public BankAccount SaveBankAccount(BankAccount bankAccount)
        {
            var api = Mapper.Map<BankAccount, DradaVel.BankAccount>(bankAccount);
            var success = _manager.SaveBankAccount(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.BankAccount, BankAccount>(api);
        }
        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteBankAccount(int id)
        {
            var api = new DradaVel.BankAccount();
            api.ID = id;

            var success = _manager.DeleteBankAccount(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Reloads the manager's budget list and maps all of it.
        /// </summary>
        public IList<Budget> GetBudgets()
        {
            var success = _manager.LoadBudgets();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Budget>, IList<Budget>>(_manager.Budgets);
        }

        /// <summary>
        /// Returns the single budget with this ID, or null when none or several match.
        /// </summary>
        public Budget GetBudget(int id)
        {
            var budgets = GetBudgets().Where(i => i.id == id).ToList();

            if (budgets.Count != 1)
                return null;

            return budgets[0];
        }

        /// <summary>
        /// Reloads the manager's country list and maps all of it.
        /// </summary>
        public IList<Country> GetCountries()
        {
            var success = _manager.LoadCountries();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Country>, IList<Country>>(_manager.Countries);
        }

        /// <summary>
        /// Returns the single country with this ID, or null when none or several match.
        /// </summary>
        public Country GetCountry(int id)
        {
            var countries = GetCountries().Where(i => i.id == id).ToList();

            if (countries.Count != 1)
                return null;

            return countries[0];
        }

        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public Country GetCountry(string code)
        {
            var countries = GetCountries().Where(i => i.code == code).ToList();

            if (countries.Count != 1)
                return null;

            return countries[0];
        }

        /// <summary>
        /// Maps the model to an API country, saves it and maps the saved object back.
        /// </summary>
        public Country SaveCountry(Country country)
        {
            var api = Mapper.Map<Country, DradaVel.Country>(country);
            var success = _manager.SaveCountry(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.Country, Country>(api);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeleteCountry(int id)
        {
            var api = new DradaVel.Country();
            api.ID = id;

            var success = _manager.DeleteCountry(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Reloads the manager's language list and maps all of it.
        /// </summary>
        public IList<Language> GetLanguages()
        {
            var success = _manager.LoadLanguages();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Language>, IList<Language>>(_manager.Languages);
        }

        /// <summary>
        /// Returns the single language with this ID, or null when none or several match.
        /// </summary>
        public Language GetLanguage(int id)
        {
            var languages = GetLanguages().Where(i => i.id == id).ToList();

            if (languages.Count != 1)
                return null;

            return languages[0];
        }

        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public Language GetLanguage(string code)
        {
            var languages = GetLanguages().Where(i => i.code == code).ToList();

            if (languages.Count != 1)
                return null;

            return languages[0];
        }

        /// <summary>
        /// Reloads the manager's pay type list and maps all of it.
        /// </summary>
        public IList<PayType> GetPayTypes()
        {
            var success = _manager.LoadPayTypes();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.PayType>, IList<PayType>>(_manager.PayTypes);
        }

        /// <summary>
        /// Returns the single pay type with this ID, or null when none or several match.
        /// </summary>
        public PayType GetPayType(int id)
        {
            var payTypes = GetPayTypes().Where(i => i.id == id).ToList();

            if (payTypes.Count != 1)
                return null;

            return payTypes[0];
        }

        /// <summary>
        /// Case-sensitive name match; none or several matches give null.
        /// </summary>
        public PayType GetPayType(string name)
        {
            var payTypes = GetPayTypes().Where(i => i.name == name).ToList();

            if (payTypes.Count != 1)
                return null;

            return payTypes[0];
        }
        /// <summary>
        /// Picks the VAT period for a date and loads its codes. The walk takes the first period in
        /// any case, then each period starting on or before the date, and stops at the first one
        /// starting after it, so it relies on VatPeriods being in ascending DateFrom order.
        /// Example: periods starting at 100, 200 and 300 with date 250 pick the one starting at
        /// 200, and a date before all periods still picks the first. With no periods the ID is -1,
        /// so the current global period stays. The nested lock in the other overload is reentrant.
        /// </summary>
        public IList<VAT> GetVATs(DateTime date)
        {
            lock (vatSyncRoot)
            {
                //find vat period for date
                DradaVel.VATPeriod vatperiodApi = null;
                foreach (var vp in _manager.Client.VatPeriods)
                {
                    if (vatperiodApi == null || vp.DateFrom <= date)
                        vatperiodApi = vp;

                    if (vp.DateFrom > date)
                        break;
                }

                int vatperiodid = (vatperiodApi == null) ? -1 : vatperiodApi.ID;

                return GetVATs(vatperiodid);
            }
        }

        /// <summary>
        /// A real period ID changes the manager's global VAT period, which stays selected for later
        /// calls in this session. -1 leaves the current period and only reloads its codes.
        /// VATPeriodNotFound gives null.
        /// </summary>
        public IList<VAT> GetVATs(int vatPeriodId = -1)
        {
            lock (vatSyncRoot)
            {
                if (vatPeriodId != -1)
                {
                    var vatPeriod = new DradaVel.VATPeriod();
                    vatPeriod.ID = vatPeriodId;

                    var success = _manager.SetGlobalVATPeriod(vatPeriod);

                    if (success == TzCommandError.VATPeriodNotFound)
                        return null;

                    if (success != TzCommandError.OK)
                        throw new DradaVelException(success, _manager.GetErrorMessage(success));
                }

                var error = _manager.LoadVATCodes(out var vats);

                if (error != TzCommandError.OK)
                    throw new DradaVelException(error, _manager.GetErrorMessage(error));

                return Mapper.Map<IList<DradaVel.VAT>, IList<NorteNix.Models.VAT>>(vats);
            }
        }

        /// <summary>
        /// The null-conditional call handles the null that GetVATs returns for an unknown period.
        /// </summary>
        public VAT GetVAT(int id, int vatPeriodId = -1)
        {
            var vats = GetVATs(vatPeriodId)?.Where(i => i.id == id).ToList();

            if (vats == null || vats.Count != 1)
                return null;

            return vats[0];
        }

        /// <summary>
        /// Returns null both for an unknown period and when zero or several VAT codes match.
        /// </summary>
        public VAT GetVAT(string code, int vatPeriodId = -1)
        {
            var vat = GetVATs(vatPeriodId);

            if (vat == null)
                return null;

            var vats = vat.Where(i => i.code == code).ToList();

            if (vats.Count != 1)
                return null;

            return vats[0];
        }

        /// <summary>
        /// Loads the number ranges into a fresh list and maps it.
        /// </summary>
        public IList<NumRange> GetNumRanges()
        {
            List<DradaVel.NumRange> result;

            var success = _manager.LoadNumRanges(out result);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.NumRange>, IList<NumRange>>(result);
        }

        /// <summary>
        /// Returns the single number range with this ID, or null when none or several match.
        /// </summary>
        public NumRange GetNumRange(int id)
        {
            var numRanges = GetNumRanges().Where(i => i.id == id).ToList();

            if (numRanges.Count != 1)
                return null;

            return numRanges[0];
        }

        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public NumRange GetNumRange(string code)
        {
            var numRanges = GetNumRanges().Where(i => i.code == code).ToList(); ;

            if (numRanges.Count != 1)
                return null;

            return numRanges[0];
        }
        /// <summary>
        /// After the first line date is never null, so every currency's rates are brought up to the
        /// given day, or to today when none is given.
        /// </summary>
        public IList<Currency> GetCurrencies(DateTime? date = null)
        {
            date = date ?? DateTime.Today;
            List<DradaVel.Currency> result;

            var success = _manager.LoadCurrencies(out result);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            var currencies = Mapper.Map<IList<DradaVel.Currency>, IList<Currency>>(result);

            if (date.HasValue)
            {
                foreach (var currency in currencies)
                {
                    CurrencyHelper.SetRatesUpToDate(currency, date.Value);
                }
            }

            return currencies;
        }

        /// <summary>
        /// Uses today's rates. Returns the single currency with this ID, or null when none or
        /// several match.
        /// </summary>
        public Currency GetCurrency(int id)
        {
            var currencys = GetCurrencies().Where(i => i.id == id).ToList();

            if (currencys.Count != 1)
                return null;

            return currencys[0];
        }

        /// <summary>
        /// Matches on isoCode, case-sensitive, with today's rates.
        /// </summary>
        public Currency GetCurrency(string code)
        {
            var currencys = GetCurrencies().Where(i => i.isoCode == code).ToList();

            if (currencys.Count != 1)
                return null;

            return currencys[0];
        }

        /// <summary>
        /// Reloads the manager's pay term list and maps all of it.
        /// </summary>
        public IList<PayTerm> GetPayTerms()
        {
            var success = _manager.LoadPayTerms();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.PayTerm>, IList<PayTerm>>(_manager.PayTerms);
        }

        /// <summary>
        /// Returns the single pay term with this ID, or null when none or several match.
        /// </summary>
        public PayTerm GetPayTerm(int id)
        {
            var payTerms = GetPayTerms().Where(i => i.id == id).ToList();

            if (payTerms.Count != 1)
                return null;

            return payTerms[0];
        }

        /// <summary>
        /// Case-sensitive code match; none or several matches give null.
        /// </summary>
        public PayTerm GetPayTerm(string code)
        {
            var payTerms = GetPayTerms().Where(i => i.code == code).ToList();

            if (payTerms.Count != 1)
                return null;

            return payTerms[0];
        }

        /// <summary>
        /// Maps the model to an API pay term, saves it and maps the saved object back.
        /// </summary>
        public PayTerm SavePayTerm(PayTerm payTerm)
        {
            var api = Mapper.Map<PayTerm, DradaVel.PayTerm>(payTerm);
            var success = _manager.SavePayTerm(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.PayTerm, PayTerm>(api);
        }

        /// <summary>
        /// Deletes through a stub that carries only the ID; any failure throws.
        /// </summary>
        public void DeletePayTerm(int id)
        {
            var api = new DradaVel.PayTerm();
            api.ID = id;

            var success = _manager.DeletePayTerm(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Loads the cost centers into a fresh list and maps it.
        /// </summary>
        public IList<CostCenter> GetCostCenters()
        {
            List<DradaVel.CostCenter> result;
            var success = _manager.LoadCostCenters(out result);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.CostCenter>, IList<CostCenter>>(result);
        }

        public CostCenter GetCostCenter(int id)
        {
            // Unlike the other by-ID lookups, Find returns the first match instead of demanding a
            // unique one. No match gives null.
            return (GetCostCenters() as List<CostCenter>).Find(i => i.id == id);
        }

        public CostCenter GetCostCenter(string code)
        {
            // Returns the first cost center with this code, case-sensitive, or null.
            return (GetCostCenters() as List<CostCenter>).Find(i => i.code == code);
        }

        /// <summary>
        /// A null argument throws before anything is mapped or sent.
        /// </summary>
        public CostCenter SaveCostCenter(CostCenter costCenter)
        {
            if (costCenter == null)
                throw new DradaVelException("costCenter");

            var api = Mapper.Map<CostCenter, DradaVel.CostCenter>(costCenter);
            var success = _manager.SaveCostCenter(api);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<DradaVel.CostCenter, CostCenter>(api);
        }

        /// <summary>
        /// Runs a paged posting query described by dataView and writes the page back into it:
        /// totalItemsCount, data as objects and the FilterWholeTransactions value the manager ended
        /// with. The same rows are also returned typed.
        /// </summary>
        public IList<PostingDataView> GetPostings(NorteNix.Models.DataView dataView, int topValue = 0)
        {
            var managerBase = Mapper.Map<NorteNix.Models.DataView, PostingsDataViewManagerBase<PostingDataView>>(dataView);
            // Assigned separately from the AutoMapper mapping and read back after the query, so
            // the caller sees the value the query actually used.
            managerBase.FilterWholeTransactions = dataView.filterWholeTransactions;
            var success = _manager.GetVirtualDataView(managerBase, topValue, dataView.startIndex, dataView.itemsCount, out var result, out var totalItemsCount);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            dataView.totalItemsCount = totalItemsCount;
            dataView.data = result.ToList<object>();
            dataView.filterWholeTransactions = managerBase.FilterWholeTransactions;

            return result;
        }

        /// <summary>
        /// Paged receivables query with top value 0. Like GetPostings, it fills dataView's count
        /// and data.
        /// </summary>
        public IList<ReceivablesInvoiceDataView> GetReceivablesInvoices(NorteNix.Models.DataView dataView)
        {
            var managerBase = Mapper.Map<NorteNix.Models.DataView, ReceivablesDataViewManagerBase<ReceivablesInvoiceDataView>>(dataView);
            var success = _manager.GetDataView(managerBase, 0, dataView.startIndex, dataView.itemsCount, out var result, out var totalItemsCount);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            dataView.totalItemsCount = totalItemsCount;
            dataView.data = result.ToList<object>();

            return result;
        }

        /// <summary>
        /// Paged payables query with top value 0. Like GetPostings, it fills dataView's count and
        /// data.
        /// </summary>
        public IList<PayablesInvoiceDataView> GetPayablesInvoices(NorteNix.Models.DataView dataView)
        {
            var managerBase = Mapper.Map<NorteNix.Models.DataView, PayablesDataViewManagerBase<PayablesInvoiceDataView>>(dataView);
            var success = _manager.GetDataView(managerBase, 0, dataView.startIndex, dataView.itemsCount, out var result, out var totalItemsCount);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            dataView.totalItemsCount = totalItemsCount;
            dataView.data = result.ToList<object>();

            return result;
        }

        /// <summary>
        /// AccountNotFound gives null. The result data is cast to a list of balance postings, which
        /// throws InvalidCastException if the manager returns another kind of data.
        /// </summary>
        public IList<BalancePosting> GetAccountStatement(int accountID, DateTime dateFrom, DateTime dateUntil, bool selectContraPostings)
        {
            DradaVel.IData data;

            var success = _manager.GetAccountPostings(accountID, dateFrom, dateUntil, selectContraPostings, out data);

            if (success == TzCommandError.AccountNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.BalancePosting>, IList<BalancePosting>>((IList<DradaVel.BalancePosting>)data);
        }

        /// <summary>
        /// Sums one account's postings over a date range. Rows with an empty TransactionFID carry
        /// the opening balance. Every other row adds its debit and credit amounts, and the final
        /// balance is the last row's. Example: an opening row with balance 500, a row with debit
        /// 200 and balance 700, then a row with credit 50 and balance 650 give balanceCF 500,
        /// debitAmount 200, creditAmount 50 and balance 650.
        /// </summary>
        public AccountSummary GetAccountSummary(int accountID, DateTime dateFrom, DateTime dateUntil)
        {
            DradaVel.IData data;

            var success = _manager.GetAccountPostings(accountID, dateFrom, dateUntil, out data);

            if (success == TzCommandError.AccountNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            var summary = new AccountSummary();

            foreach (DradaVel.BalancePosting posting in (System.Collections.IEnumerable)data)
            {
                if (posting.TransactionFID == Guid.Empty)
                {
                    summary.balanceCF = posting.Balance;
                    summary.balanceCFFC = posting.BalanceFC;
                }
                else
                {
                    summary.creditAmount += posting.CreditAmount;
                    summary.creditFcAmount += posting.CreditFcAmount;
                    summary.debitAmount += posting.DebitAmount;
                    summary.debitFcAmount += posting.DebitFcAmount;
                }

                summary.balance = posting.Balance;
                summary.balanceFC = posting.BalanceFC;
            }

            return summary;
        }

        /// <summary>
        /// Reloads the manager's report list and maps all of it.
        /// </summary>
        public IList<Report> GetReports()
        {
            var success = _manager.LoadReports();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Report>, IList<Report>>(_manager.Reports);
        }

        /// <summary>
        /// Matches on the report's ID after a reload. null when no report has it.
        /// </summary>
        public Report GetReport(Guid reportID)
        {
            var success = _manager.LoadReports();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            foreach (var r in _manager.Reports)
            {
                if (r.ID == reportID)
                {
                    return Mapper.Map<DradaVel.Report, Report>(r);
                }
            }

            return null;
        }

        /// <summary>
        /// Prints one report to filePath in the format named by fileType. The report is matched on
        /// its Guid, while GetReport and GetReportFilter compare ID. Without a filter the report is
        /// printed as is. With one, the JSON is read into the model class matching the report's
        /// filter, mapped onto a fresh filter and stored before printing. saveFilter chooses
        /// between PrintSavedReportFilter and PrintReportFilter.
        /// </summary>
        public void PrintReport(Guid reportID, string fileType, string filePath, string filter = null, bool saveFilter = false)
        {
            int reportPrintType = GetReportPrintType(fileType);
            if (reportPrintType == -1)
                throw new DradaVelException("Unknow report output type");

            var success = _manager.LoadReports();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            DradaVel.Report report = null;

            foreach (var r in _manager.Reports)
            {
                if (r.Guid == reportID)
                {
                    report = r;
                    break;
                }
            }

            if (report == null)
                throw new DradaVelException("Unknow report");

            if (string.IsNullOrWhiteSpace(filter))
            {
                success = _manager.PrintReport(report, reportPrintType, filePath);
            }
            else
            {
                var currentFilter = report.CreateReportFilter();

                var model = GetReportFilterModel(currentFilter);
                // Deserializing into the concrete model type, not ReportFilter, keeps the fields
                // of that filter kind.
                var deserialized = JsonConvert.DeserializeObject(filter, model.GetType());
                var newFilter = AutoMapper.Mapper.Map<object, DradaVel.IReportFilter>(deserialized, currentFilter);
                _manager.SaveReportFilter(report, newFilter);

                if (saveFilter)
                    success = _manager.PrintSavedReportFilter(report, newFilter, reportPrintType, filePath);
                else
                    success = _manager.PrintReportFilter(report, newFilter, reportPrintType, filePath);
            }

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

        }

        /// <summary>
        /// Returns the stored filter of a report as its matching model class, with reportGroup and
        /// reportType taken from the mapped report. Throws when no report has that ID.
        /// </summary>
        public ReportFilter GetReportFilter(Guid reportID)
        {
            var success = _manager.LoadReports();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            foreach (var r in _manager.Reports)
            {
                if (r.ID == reportID)
                {
                    success = _manager.GetReportFilter(r, out var filter);
                    if (success != TzCommandError.OK)
                        throw new DradaVelException(success, _manager.GetErrorMessage(success));                   
                   
                    var model = GetReportFilterModel(filter);

                    var report = AutoMapper.Mapper.Map<Report>(r);
                    model.reportGroup = report.group;
                    model.reportType = report.type;

                    return AutoMapper.Mapper.Map(filter, model);
                }
            }

            throw new DradaVelException(TzCommandError.CannotDelete, "Can't find report");
        }

        /// <summary>
        /// Reads the JSON into the model class for this report's filter kind, maps it onto a fresh
        /// filter and stores it. Throws when no report has that ID.
        /// </summary>
        public void SaveReportFilter(Guid reportID, string filter)
        {
            var success = _manager.LoadReports();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            foreach (var r in _manager.Reports)
            {
                if (r.ID == reportID)
                {
                    var currentFilter = r.CreateReportFilter();

                    var model = GetReportFilterModel(currentFilter);
                    var deserialized = JsonConvert.DeserializeObject(filter, model.GetType());
                    _manager.SaveReportFilter(r, AutoMapper.Mapper.Map<object, DradaVel.IReportFilter>(deserialized, currentFilter));
                    return;
                }
            }

            throw new DradaVelException("Can't find report");
        }

        /// <summary>
        /// Picks the model class for a filter by the first interface it implements, so a filter
        /// implementing several gets the earliest one listed. Any other filter gets the base
        /// ReportFilter.
        /// </summary>
        private ReportFilter GetReportFilterModel(DradaVel.IReportFilter filter)
        {
            if (filter is DradaVel.ICOAGenericReportFilter)
                return new COAGenericReportFilter();
            if (filter is DradaVel.ICOABasedReportFilter)
                return new COABasedReportFilter();
            if (filter is DradaVel.IAccountStatementReportFilter)
                return new AccountStatementReportFilter();
            if (filter is DradaVel.IAccountStatementBudgetReportFilter)
                return new AccountStatementBudgetReportFilter();
            if (filter is DradaVel.IAccountStatementCostCenterReportFilter)
                return new AccountStatementCostCenterReportFilter();
            if (filter is DradaVel.IVATControlReportFilter)
                return new VATControlReportFilter();
            if (filter is DradaVel.IVATOfficialReportFilter)
                return new VATOfficialReportFilter();
            if (filter is DradaVel.ITransactionListReportFilter)
                return new TransactionListReportFilter();

            return new ReportFilter();
        }

        public string GetTempDirectory()
        {
            return TzTypesSettings.GetTempDirectory();
        }

        /// <summary>
        /// Returns the downloaded file's name, or null when the transaction or invoice does not
        /// exist.
        /// </summary>
        public string DownloadDocument(Guid transaction)
        {
            var success = _manager.DownloadDocument(transaction, out var fileName);

            if (success == TzCommandError.TransactionNotFound || success == TzCommandError.InvoiceNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return fileName;
        }

        /// <summary>
        /// Deletes the document linked to the transaction with this Guid; any failure throws.
        /// </summary>
        public void DeleteDocument(Guid transaction)
        {
            var success = _manager.DeleteDocument(transaction);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Links the given file to a transaction and an invoice. The linked document comes back
        /// mapped through restDoc.
        /// </summary>
        public void LinkDocument(Guid transactionID, Guid invoiceID, string fileName, out Document restDoc)
        {
            var success = _manager.LinkDocument(transactionID, invoiceID, fileName, out var doc);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            restDoc = Mapper.Map<DradaVel.Document, Document>(doc);
        }

        /// <summary>
        /// Uploads a file as an invoice document for the debtor or creditor side given by
        /// personRole.
        /// </summary>
        public void UploadInvoiceDocument(TzPersonRole personRole, string fileName, out Document restDoc)
        {
            var success = _manager.UploadInvoiceDocument(personRole, fileName, out var doc);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            restDoc = Mapper.Map<DradaVel.Document, Document>(doc);
        }

        /// <summary>
        /// Lists invoice documents for one side, passing true as the manager's second argument.
        /// </summary>
        public IList<Document> GetPendingInvoiceDocuments(TzPersonRole personRole)
        {
            var success = _manager.GetInvoiceDocuments(personRole, true, out var documents);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Document>, IList<Document>>(documents);
        }

        /// <summary>
        /// Uploads a file as a transaction document and returns it mapped through restDoc.
        /// </summary>
        public void UploadTransactionDocument(string fileName, out Document restDoc)
        {
            var success = _manager.UploadTransactionDocument(fileName, out var doc);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            restDoc = Mapper.Map<DradaVel.Document, Document>(doc);
        }

        /// <summary>
        /// Lists transaction documents, passing true as the manager's first argument.
        /// </summary>
        public IList<Document> GetPendingTransactionDocuments()
        {
            var success = _manager.GetTransactionDocuments(true, out var documents);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.Document>, IList<Document>>(documents);
        }

        /// <summary>
        /// Unlike the Guid overload, a missing document throws instead of giving null.
        /// </summary>
        public void DownloadDocument(string id, out string fileName)
        {
            var success = _manager.DownloadDocument(new DradaVel.Document { Id = id }, out fileName);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// Deletes through a stub document that carries only its Id; any failure throws.
        /// </summary>
        public void DeleteDocument(string id)
        {
            var success = _manager.DeleteDocument(new DradaVel.Document { Id = id });

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        public IList<RepLanguage> GetRepLanguages()
        {
            // No load call: maps whatever list the manager already holds.
            return Mapper.Map<IList<DradaVel.RepLanguage>, IList<RepLanguage>>(_manager.RepLanguages);
        }

        /// <summary>
        /// Returns the single report language with this ID, or null when none or several match.
        /// </summary>
        public RepLanguage GetRepLanguage(int id)
        {
            var repLanguages = GetRepLanguages().Where(i => i.id == id).ToList();

            if (repLanguages.Count != 1)
                return null;

            return repLanguages[0];
        }

        /// <summary>
        /// Reloads the manager's report job list and maps all of it.
        /// </summary>
        public IList<ReportJob> GetReportJobs()
        {
            var success = _manager.LoadReportJobs();

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return Mapper.Map<IList<DradaVel.ReportJob>, IList<ReportJob>>(_manager.ReportJobs);
        }

        /// <summary>
        /// Returns the single report job with this ID, or null when none or several match.
        /// </summary>
        public ReportJob GetReportJob(int id)
        {
            var jobs = GetReportJobs().Where(i => i.id == id).ToList();

            if (jobs.Count != 1)
                return null;

            return jobs[0];
        }

        /// <summary>
        /// ClientSettingsNotFound gives null, while GetCustomSettings throws on any failure.
        /// </summary>
        public string GetClientSettings(string name)
        {
            var success = _manager.GetCustomClientSettings(name, out var value);

            if (success == TzCommandError.ClientSettingsNotFound)
                return null;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return value;
        }

        /// <summary>
        /// Returns the names of the current client's stored settings.
        /// </summary>
        public string[] GetClientSettingsNames()
        {
            var success = _manager.GetCustomClientSettingsNames(out var names);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return names;
        }

        /// <summary>
        /// Stores the value under the given name for the current client.
        /// </summary>
        public void SaveClientSettings(string name, string value)
        {
            var success = _manager.SaveCustomClientSettings(name, value);

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));
        }

        /// <summary>
        /// CannotDelete gives false, other failures throw.
        /// </summary>
        public bool DeleteClientSettings(string name)
        {
            var success = _manager.DeleteCustomClientSettings(name);

            if (success == TzCommandError.CannotDelete)
                return false;

            if (success != TzCommandError.OK)
                throw new DradaVelException(success, _manager.GetErrorMessage(success));

            return true;
        }

        /// <summary>
        /// Builds a balance statement for one COA item over 1 to 12 periods. For each period the
        /// COA tree is reloaded for that date range, and every item of the first COA whose code
        /// matches case-insensitively adds a PeriodBalance whose sub-items are its children. An
        /// unknown code does not throw: message is set and an empty statement is returned. The lock
        /// covers every per-period reload.
        /// </summary>
        public Statement GetStatement(string code, DateTime date, string periodName,  int periodsCount, out string message)
        {
            message = null;
            lock (_manager.COAs.SyncRoot)
            {
                Statement ret = new Statement();


                // get periods
                DatesHelper.PeriodType period = DatesHelper.GetPeriodByName(periodName);
                if (period == DatesHelper.PeriodType.None)
                {
                    throw new DradaVelException("Unknown period " + periodName);
                }
                if (periodsCount <= 0)
                {
                    throw new DradaVelException(string.Format("Minimum period count is {0}. But not {1}", 1, periodsCount));
                }
                if (periodsCount > 12)
                {
                    throw new DradaVelException(string.Format("Maximum period count is {0}. But not {1}", 12, periodsCount));
                }

                // The Client property is mapped afresh here and supplies the fiscal years that
                // DatesHelper uses to place the periods.
                var periods = DatesHelper.GetPeriods(period, date, this.Client.fiscalYears, periodsCount);

   

                bool foundCode = false;
                // For each period get balance for dateFrom/dateUntil
                foreach (var p in periods)
                {
                    var successCOA = _manager.LoadCOATreeByDates(p.dateFrom, p.dateUntil);

                    if (successCOA != TzCommandError.OK)
                        throw new DradaVelException(successCOA, _manager.GetErrorMessage(successCOA));

                    foreach (var c in _manager.COAs[0].TreeItems)
                    {
                        // A case-insensitive match, so "Assets" and "ASSETS" both find the same
                        // item.
                        if (string.Compare(c.Code, code, true) == 0)
                        {
                            foundCode = true;
                            var foundItem = _manager.FindCOAItem(c.Code, p.dateFrom, p.dateUntil);

                            var periodBalance = new PeriodBalance();
                            periodBalance.period = p;
                            FillStatementItem(periodBalance, foundItem, p);

                            ret.periodBalances.Add(periodBalance);

                            foreach (var subitem in c.Nodes)
                            {
                                // Children whose Type is 3 are left out of the sub-items.
                                if (subitem.Type != 3)
                                {
                                    var foundSubItem = _manager.FindCOAItem(subitem.Code, p.dateFrom, p.dateUntil);
                                    var statementItem = new StatementItem();
                                    FillStatementItem(statementItem, foundSubItem, p);
                                    periodBalance.subItems.Add(statementItem);
                                }
                            }
                        }

                    }
                }

                if (!foundCode)
                {
                    message = _manager.GetErrorMessage(TzCommandError.StatementTreeItemNotFound);
                }

                return ret;
            }
        }

        /// <summary>
        /// Same period validation as GetStatement, but each period's figure comes from GetCCAmounts
        /// for the account and cost center instead of the COA tree. Any error text other than "OK"
        /// is thrown as the exception message.
        /// </summary>
        public Statement GetCCStatement(string accountCode, string costCenterCode, DateTime date, string periodName, int periodsCount)
        {
            lock (_manager.COAs.SyncRoot)
            {
                Statement ret = new Statement();


                // get periods
                DatesHelper.PeriodType period = DatesHelper.GetPeriodByName(periodName);
                if (period == DatesHelper.PeriodType.None)
                {
                    throw new DradaVelException("Unknown period " + periodName);
                }
                if (periodsCount <= 0)
                {
                    throw new DradaVelException(string.Format("Minimum period count is {0}. But not {1}", 1, periodsCount));
                }
                if (periodsCount > 12)
                {
                    throw new DradaVelException(string.Format("Maximum period count is {0}. But not {1}", 12, periodsCount));
                }

                var periods = DatesHelper.GetPeriods(period, date, this.Client.fiscalYears, periodsCount);

   

                // For each period get balance for dateFrom/dateUntil
                foreach (var p in periods)
                {
                    CCDataAmount foundCCDataAmount;
                    string error;

                    foundCCDataAmount = _manager.GetCCAmounts(_manager.ClientName, accountCode, costCenterCode, p.dateFrom, p.dateUntil, out error);
                    if (error != "OK")
                    {
                        throw new DradaVelException(error);
                    }

                    ret.periodBalances.Add(new PeriodBalance()
                    {
                        code = foundCCDataAmount.code,
                        period = p,
                        amount = foundCCDataAmount.balAmount
                    });
                }

                return ret;
            }
        }

        /// <summary>
        /// Evaluates a formula for each period and keeps a running total that restarts whenever a
        /// period starts in a different fiscal year. Example: consecutive periods with results 10
        /// and 20, then 5 in the next fiscal year, give accumulated amounts 10, 30 and 5.
        /// </summary>
        public FormulaStatement GetFormula(string formula, DateTime date, string periodName, int periodsCount, out string message)
        {
            message = string.Empty;

            lock (_manager.COAs.SyncRoot)
            {
                FormulaStatement ret = new FormulaStatement();


                // get periods
                DatesHelper.PeriodType period = DatesHelper.GetPeriodByName(periodName);
                if (period == DatesHelper.PeriodType.None)
                {
                    throw new DradaVelException("Unknown period " + periodName);
                }
                if (periodsCount <= 0)
                {
                    throw new DradaVelException(string.Format("Minimum period count is {0}. But not {1}", 1, periodsCount));
                }
                if (periodsCount > 12)
                {
                    throw new DradaVelException(string.Format("Maximum period count is {0}. But not {1}", 12, periodsCount));
                }

                var periods = DatesHelper.GetPeriods(period, date, this.Client.fiscalYears, periodsCount);

                NorteNix.Models.FiscalYear currentFiscalYear = null;
                decimal fiscalAccumulatedAmount = 0;
                // For each period get balance for dateFrom/dateUntil
                foreach (var p in periods)
                {
                    // we only accumulate numbers within the fiscal year borders
                    var fiscalYear = this.Client.fiscalYears.FirstOrDefault(f => f.dateFrom <= p.dateFrom && f.dateUntil >= p.dateFrom);
                    // The id comparison is null-aware, so a period outside every fiscal year
                    // counts as a change only when the previous period had a year.
                    if (fiscalYear?.id != currentFiscalYear?.id)
                    {
                        fiscalAccumulatedAmount = 0;
                        currentFiscalYear = fiscalYear;
                    }

                    decimal result = 0;

                    var error = _manager.CalcFormulaDatesAndClient(formula, p.dateFrom, p.dateUntil, out result, out message);
                    if (error != TzCommandError.OK)
                    {
                        throw new DradaVelException(error, _manager.GetErrorMessage(error));
                    }

                    // if we found an invalid formula we stop, and let the client know:
                    if (!string.IsNullOrWhiteSpace(message))
                        return null;

                    fiscalAccumulatedAmount += result;

                    ret.periods.Add(new PeriodFormula()
                    {
                        amount = result,
                        accumulatedAmount = fiscalAccumulatedAmount,
                        message = message,
                        period = p
                    });

                }
                return ret;
            }
        }
        /// <summary>
        /// Only a failing error code throws. A message returned with OK is passed out for the
        /// caller to inspect.
        /// </summary>
        public void ValidateFormula(string formula, out string message)
        {
            var error = _manager.CheckFormula(formula, out message);
            if (error != TzCommandError.OK)
            {
                throw new DradaVelException(error, _manager.GetErrorMessage(error));
            }
        }
        /// <summary>
        /// Loads the formula trees and converts each into a named MisFormulaTree whose items are
        /// built recursively by LoadFrTreeNodes.
        /// </summary>
        public IList<MisFormulaTree> GetFormulasTrees()
        {
            var error = _manager.LoadFrTrees();

            if (error != TzCommandError.OK)
            {
                throw new DradaVelException(error, _manager.GetErrorMessage(error));
            }

            List<MisFormulaTree> ret = new List<MisFormulaTree>();

            foreach (DradaVel.FrTree tree in _manager.FrTrees)
            {
                MisFormulaTree t = new MisFormulaTree();
                t.name = tree.Name;

                // now add the items
                LoadFrTreeNodes(t.subItems, tree.Nodes as DradaVel.DataRowList<DradaVel.FrTreeView>);

                ret.Add(t);
            }

            return ret;
        }

        /// <summary>
        /// Items with ItemType 0 become MisGroup and all others MisFormula. Mapping onto the
        /// instance already created keeps that concrete type. Groups with children recurse, and
        /// order follows the source.
        /// </summary>
        private void LoadFrTreeNodes(IList<MisTreeItem> nodes, DradaVel.DataRowList<DradaVel.FrTreeView> treeNodes)
        {
            foreach (DradaVel.FrTreeView subitem in treeNodes)
            {
                NorteNix.Models.MisTreeItem item;
                if (subitem.ItemType == 0)
                {
                    item = new MisGroup();
                }
                else
                {
                    item = new MisFormula();
                }
                AutoMapper.Mapper.Map<DradaVel.FrTreeView, MisTreeItem>(subitem, item);
                if (item is MisGroup && subitem.Nodes.Count > 0)
                {
                    LoadFrTreeNodes((item as MisGroup).subItems, subitem.Nodes as DradaVel.DataRowList<DradaVel.FrTreeView>);
                }
                nodes.Add(item);
            }
        }


        /// <summary>
        /// The statement shows UnsignedBalance, not the signed balance.
        /// </summary>
        private void FillStatementItem(StatementItem item, DradaVel.COATreeView coaItem, NorteNix.Models.Period period)
        {
            item.code = coaItem.Code;
            item.name = coaItem.Name;
            item.amount = coaItem.UnsignedBalance;
        }

        /// <summary>
        /// Compares lower-cased text, so names differing only in case match. A null name throws,
        /// and an unknown name returns -1.
        /// </summary>
        private int GetReportPrintType(string name)
        {
            foreach (var type in System.Enum.GetValues(typeof(ReportPrintType)))
            {
                if (type.ToString().ToLower() == name.ToLower())
                    return (int)type;
            }

            // or -1 if not found
            return -1;
        }

        /// <summary>
        /// Any code not listed falls back to "en", for example 0.
        /// </summary>
        private string GetLocalization(int code)
        {
            switch (code)
            {
                case 1031: return "de"; // German
                case 1033: return "en"; // English (United States)
                case 1036: return "fr"; // French
                case 1040: return "it"; // Italian
                default: return "en";
            }
        }

        /// <summary>
        /// The input is lower-cased first, so "IT" gives 1040. An unknown code gives 1033, and null
        /// throws NullReferenceException.
        /// </summary>
        private int GetLocalization(string code)
        {
            switch (code.ToLower())
            {
                case "de": return 1031; // German
                case "en": return 1033; // English (United States)
                case "fr": return 1036; // French
                case "it": return 1040; // Italian
                default: return 1033;
            }
        }
    }
}
