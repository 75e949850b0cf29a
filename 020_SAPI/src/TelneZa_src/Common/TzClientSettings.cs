/*
 * Holds a client's connection and login settings and keeps a case-insensitive list of remembered
 * server/login pairs. It loads these from a registry key under HKCU or HKLM (32-bit view) and
 * saves them back. Load passes the key to GetValues, which calls LoadValue for each value to fill
 * fields and rebuild the pair list. Save and CreateReg write the settings back through SetValues.
 * GetValues, SetValues and the constructor's one-time copy from the sibling client key run under
 * one global mutex shared across processes. UseSLP, CheckSLP and GetLogins look up remembered
 * pairs and retry without the port when it equals the default server port.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Principal;
using System.Threading;
using System.Security.AccessControl;
using Microsoft.Win32;
using IxtaVik;


namespace DradaVel
{
    /// <summary>
    /// Hidden from COM; the defaults, the registry path and Type are virtual, so a derived class
    /// can point at another key or change the defaults.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TzClientSettings
    {
        #region data 

        /// <summary>
        /// Raw auto-login flag; the IsAutoLogin getter can override it, while LoadValue and
        /// SetValues read and write this field directly.
        /// </summary>
        protected bool isAutoLogin = false;
        protected string serverIP;
        protected int    serverPort;
        /// <summary>
        /// Set through ServerAddress, which also drops any redirect; Address prefers
        /// redirectAddress when one is set.
        /// </summary>
        protected string serverAddress = null;  // <ip>:<port>
        protected string redirectAddress = null;
        /// <summary>
        /// Consulted by the IsSysLogin getter only when Type is neither USER nor SYS.
        /// </summary>
        protected bool isSysLogin = false;

        #endregion

        #region public data 

        public bool AllowNonCompatibleLogin = false;
        public bool ClientSelectionOnLogin = false;
        public string LoginName;
        public string Password;
        public bool IsSSO = false;
        public bool CheckCertRevocation = false;

        /// <summary>
        /// Filled either from a PASSKEY registry value, which is deleted after reading, or from the
        /// selected SLP entry; a non-empty value makes UseSLP leave Password empty.
        /// </summary>
        public string PassKey;
        public string CertThumbprint;
        public string ServerInstance;
        public byte[] rsaPassword = null;
        public bool IsCrypted = false;

        public bool UseSSL = false;
        public bool SavePassword;
        /// <summary>
        /// When true, Save returns false without touching the registry.
        /// </summary>
        public bool IsReadOnly = false;

        // ServerAddress = ip|name:port
        protected Dictionary<string, Dictionary<string, SLP>> dictSLP = new Dictionary<string, Dictionary<string, SLP>>();

        #endregion

        #region public properties 

        /// <summary>
        /// When not empty, IsAutoLogin reports false regardless of SSO or the stored flag.
        /// </summary>
        public Guid PID = Guid.Empty;

        public bool IsStandalone
        {
            get { return TzTypesSettings.Standalone; }
        }

        /// <summary>
        /// Precedence: a set PID disables auto-login, then SSO forces it on, and otherwise the
        /// stored flag decides.
        /// </summary>
        public bool IsAutoLogin
        {
            get
            {
                if (PID != Guid.Empty) return false;
                if (IsSSO) return true;
                return isAutoLogin;
            }
            set { isAutoLogin = value; }
        }

        /// <summary>
        /// True when the key holds a Login value in HKLM or, failing that, in HKCU; a registry
        /// exception in either hive is ignored and that hive counts as having no value.
        /// </summary>
        public bool Exists
        {
            get
            {
                try
                {
                    using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(REG_KEY, false))
                    {
                        if (key != null && key.GetValue("Login") != null)
                            return true;
                    }
                }
                catch { }

                try
                {
                    using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(REG_KEY, false))
                    {
                        if (key != null && key.GetValue("Login") != null)
                            return true;
                    }
                }
                catch { }

                return false;
            }
        }

        /// <summary>
        /// Used by Reset and as the fallback when the loaded address is blank.
        /// </summary>
        public virtual string DefAddress
        {
            get { return TzTypesSettings.Standalone ? "localhost" : Environment.MachineName; }
        }

        public virtual string DefLoginName
        {
            get { return "TopUser"; }
        }

        public virtual string DefPassword
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Overriding this moves all registry access to another key, and because the constructor
        /// compares against the base string, it also skips the copy from the client key.
        /// </summary>
        public virtual string REG_KEY
        {
            get { return @"Software\Obbenix Software\Obbenix\Obbenix API"; }
        }

        /// <summary>
        /// Taken from TzTypesSettings when the object is built; nothing in this class changes it
        /// afterwards.
        /// </summary>
        public byte QueryCompression = TzTypesSettings.CompressionLevel;

        /// <summary>
        /// The base value USER makes IsSysLogin always false; a derived class returning ALL lets
        /// the stored flag decide.
        /// </summary>
        public virtual SettingsType Type
        {
            get { return SettingsType.USER; }
        }

        public virtual string LoginApp
        {
            get { return "Obbenix API"; }
        }

        public string ServerAddress
        {
            get { return serverAddress; }
            // Assigning an address discards any redirect, so Address falls back to the new value.
            set 
            {
                redirectAddress = null;
                serverAddress = value; 
            }
        }

        public string ServerIP
        {
            get { return serverIP; }
            internal set { serverIP = value; }
        }

        public int ServerPort
        {
            get { return serverPort; }
            internal set { serverPort = value; }
        }

        /// <summary>
        /// Reads the redirect target when one is set, otherwise ServerAddress; setting it records
        /// only a redirect and leaves ServerAddress unchanged.
        /// </summary>
        public string Address
        {
            get { return redirectAddress != null ? redirectAddress : serverAddress; }
            set { redirectAddress = value; }
        }

        public bool IsSysLogin
        {
            get 
            {
                switch (Type)
                {
                    case SettingsType.SYS : return true;
                    case SettingsType.USER: return false;
                    default               : return isSysLogin;
                }
            }
            set { isSysLogin = value; }
        }

        /// <summary>
        /// Per-instance copy; the AUTOLOGINTIMEOUT case in LoadValue writes here, not to
        /// TzTypesSettings.
        /// </summary>
        public int AutoLoginTimeout = TzTypesSettings.AutoLoginTimeout;

        #endregion 

        #region Constructors & initializer 

        /// <summary>
        /// Constructor 
        /// </summary>
        public TzClientSettings()
        {
            // Reset and REG_KEY are virtual, so a derived class's overrides run here before that
            // class's own constructor body.
            Reset();
            // Only the base registry key triggers the one-time seeding from the sibling client
            // key.
            if (REG_KEY == @"Software\Obbenix Software\Obbenix\Obbenix API")
            {
                CloneSettings();
            }
        }

        /// <summary>
        /// Seeds the HKCU API key from the HKCU client key, but only when the API key already
        /// exists with no values and the client key has some; every failure, including a mutex
        /// timeout, is swallowed so construction does not fail here.
        /// </summary>
        private void CloneSettings()
        {
            try
            {
                // The Global prefix makes the mutex visible across sessions; GetValues and
                // SetValues use the same name, so all three exclude each other.
                string mutexId = string.Format(@"Global\{{{0}}}", "PelvaTorSettings");
                bool createdNew;
                // Everyone gets full control, so a process running under another account can still
                // open and wait on the mutex.
                MutexAccessRule allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
                MutexSecurity mSec = new MutexSecurity();
                mSec.AddAccessRule(allowEveryoneRule);

                using (Mutex mutexObj = new Mutex(false, mutexId, out createdNew, mSec))
                {
                    bool isMutexOwner = false;
                    try
                    {
                        try
                        {
                            // Waits up to 5000 ms; on timeout the thrown exception skips the copy
                            // and is caught by the outer catch, and because isMutexOwner stays
                            // false the finally block releases nothing.
                            isMutexOwner = mutexObj.WaitOne(5000, false);
                            if (!isMutexOwner)
                            {
                                throw new TimeoutException("Timeout waiting for exclusive access");
                            }
                        }
                        catch (AbandonedMutexException)
                        {
                            // The previous instance of the app closed without releasing the mutex object - treat as completed
                            isMutexOwner = true;
                        }

                        // OpenSubKey does not create the key, so a missing API key means nothing
                        // is copied.
                        using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix API", true))
                        {
                            if (key != null &&
                                key.ValueCount == 0)
                            {
                                using (RegistryKey src = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(@"Software\Obbenix Software\Obbenix\Obbenix Client", false))
                                {
                                    if (src != null && src.ValueCount > 0)
                                    {
                                        TzTypesSettings.CopyTo(src, key);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Releases only when ownership was gained, including the abandoned case,
                        // because ReleaseMutex on a mutex this thread does not own throws.
                        if (isMutexOwner)
                        {
                            mutexObj.ReleaseMutex();
                        }
                    }
                }
            }
            catch { }
        }

        #endregion 

        #region private methods 

        private RegistryKey OpenKey(bool writable)
        {
            return OpenKey(false, false);
        }

        /// <summary>
        /// Opens REG_KEY in the chosen hive's 32-bit view; when writable, a missing key is created
        /// instead of returning null, while a read-only open returns null for a missing key.
        /// </summary>
        private RegistryKey OpenKey(bool writable, bool isLocalMachine)
        {
            RegistryKey key = isLocalMachine 
                              ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(REG_KEY, writable)
                              : RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(REG_KEY, writable);
            if (writable && key == null)
            {
                key = isLocalMachine 
                      ? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(REG_KEY)
                      : RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).CreateSubKey(REG_KEY);
            }
            return key;
        }

        /// <summary>
        /// Turns one split SLPn value into an entry: fields 0–3 are server, login, pass key and
        /// thumbprint, field 4 becomes the SSL flag and field 5 the system-login flag.
        /// </summary>
        private void AddSLP(List<string> values)
        {
            // Short lists are padded with empty strings up to index 6; for example, 3 fields gain
            // indices 3 to 6, so values[4] and values[5] always exist, and an empty field parses
            // as false.
            if (values.Count < 6)
            {
                for (int i = values.Count; i <= 6; i++)
                {
                    values.Add(string.Empty);
                }
            }

            bool savePassword = false;
            // This local is passed as the useSSL argument; the entry itself is always added with
            // savePassword true, so its pass key is kept.
            bool.TryParse(values[4], out savePassword);//useSSL

            bool isSysLogin = IsSysLogin;
            // bool.TryParse writes false on failure, so a missing or unparsable field yields false
            // rather than the current IsSysLogin.
            bool.TryParse(values[5], out isSysLogin);//IsSysLogin

            AddSLP(values[0], values[1], values[2], values[3], true, savePassword, isSysLogin);
        }

        /// <summary>
        /// Applies one registry value, matched by its upper-cased name, to a field or to
        /// TzTypesSettings; returns false only for unknown names that do not start with SLP.
        /// </summary>
        protected virtual bool LoadValue(RegistryKey key, string keyValueName)
        {
            bool isGood = true;
            switch (keyValueName.ToUpper())
            {
                // PASSKEY and USESSL are read once and then removed from the key; SetValues never
                // writes them back, so later loads take these from SLP entries.
                case "PASSKEY"                    : PassKey                = (string)key.GetValue(keyValueName, PassKey); key.DeleteValue(keyValueName, false); break;
                case "USESSL"                     : UseSSL                 = Convert.ToBoolean(key.GetValue(keyValueName, UseSSL.ToString())); key.DeleteValue(keyValueName, false); break;

                // Goes through the ServerAddress setter, so any redirect is cleared.
                case "IP"                         : ServerAddress          = (string)key.GetValue(keyValueName, ServerAddress); break;
                case "LOGIN"                      : LoginName              = (string)key.GetValue(keyValueName, LoginName); break;
                case "ISAUTOLOGIN"                : isAutoLogin            = Convert.ToBoolean(key.GetValue(keyValueName, isAutoLogin.ToString())); break;
                case "CLIENTSELECTIONONLOGIN"     : ClientSelectionOnLogin = Convert.ToBoolean(key.GetValue(keyValueName, ClientSelectionOnLogin.ToString())); break;
                case "CHECKCERTREVOCATION"        : CheckCertRevocation    = Convert.ToBoolean((string)key.GetValue(keyValueName, CheckCertRevocation.ToString())); break;

                case "LOGQUERY"                   : TzTypesSettings.LogQuery      = Convert.ToBoolean(key.GetValue(keyValueName, TzTypesSettings.LogQuery.ToString())); break;
                // The names come from GetValueNames, so the value exists; int.TryParse stores 0
                // when the text is not numeric.
                case "LOGLEVEL"                   :
                {
                    int val = 0;
                    int.TryParse(key.GetValue(keyValueName).ToString(), out val);
                    TzTypesSettings.LogLevel = val;
                    break;
                }
                case "BUFFERSIZE"                 :
                {
                    int val = 32768;
                    int.TryParse(key.GetValue(keyValueName).ToString(), out val);
                    TzTypesSettings.BufferSize = val;
                    break;
                }
                case "BUFFERFILESIZE"             :
                {
                    int val = 32768;
                    int.TryParse(key.GetValue(keyValueName).ToString(), out val);
                    TzTypesSettings.BufferFileSize = val;
                    break;
                }
                case "NETTIMEOUT"                 : TzTypesSettings.NetTimeout    = Convert.ToInt32((string)key.GetValue(keyValueName, TzTypesSettings.NetTimeout)); break;
                // Stores into this instance's AutoLoginTimeout; the TzTypesSettings value is only
                // the fallback.
                case "AUTOLOGINTIMEOUT"           : AutoLoginTimeout              = Convert.ToInt32((string)key.GetValue(keyValueName, TzTypesSettings.AutoLoginTimeout)); break;
                case "QUERYSENDALL"               : TzTypesSettings.QuerySendAll = Convert.ToBoolean(key.GetValue(keyValueName, true.ToString())); break;
                case "QUERYMERGEHEADER"           : TzTypesSettings.QueryMergeHeader = Convert.ToBoolean(key.GetValue(keyValueName, false.ToString())); break;

                default:
                    // StartsWith checks the name as stored, so only names beginning with
                    // upper-case SLP are parsed as entries, and any other unknown name sets isGood
                    // to false.
                    if (keyValueName.StartsWith("SLP"))
                    {
                        string val = (string)key.GetValue(keyValueName);
                        // A value without '|' yields a single field, and AddSLP pads the rest.
                        List<string> values = new List<string>(val.Split('|'));
                        AddSLP(values);
                    }
                    else
                    {
                        isGood = false;
                    }
                    break;
            }
            return isGood;
        }
        
        /// <summary>
        /// Rebuilds all settings from key while holding the shared mutex; a wait longer than 5000
        /// ms throws TimeoutException to the caller.
        /// </summary>
        protected virtual void GetValues(RegistryKey key)
        {
            string mutexId = string.Format(@"Global\{{{0}}}", "PelvaTorSettings");
            bool createdNew;
            MutexAccessRule allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mSec = new MutexSecurity();
            mSec.AddAccessRule(allowEveryoneRule);

            using (Mutex mutexObj = new Mutex(false, mutexId, out createdNew, mSec))
            {
                bool isMutexOwner = false;
                try
                {
                    try
                    {
                        isMutexOwner = mutexObj.WaitOne(5000, false);
                        if (!isMutexOwner)
                        {
                            throw new TimeoutException("Timeout waiting for exclusive access");
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // The previous instance of the app closed without releasing the mutex object - treat as completed
                        isMutexOwner = true;
                    }

                    // Clearing first means entries removed from the registry also disappear from
                    // memory.
                    dictSLP.Clear();
                    string[] valueNames = key.GetValueNames();
                    foreach (string keyValueName in valueNames)
                    {
                        // der Name wie gespeichert: die Registry von Mono unterscheidet Gross-/Kleinschreibung (LoadValue vergleicht gross)
                        LoadValue(key, keyValueName);
                    }

                    // A blank or whitespace-only address or login is replaced by DefAddress or
                    // DefLoginName.
                    if (string.IsNullOrEmpty(ServerAddress.Trim()))
                    {
                        ServerAddress = DefAddress;
                    }
                    if (string.IsNullOrEmpty(this.LoginName.Trim()))
                    {
                        LoginName = DefLoginName;
                    }

                    // With no SLP values, the loaded fields become the only entry, with the pass
                    // key kept and useSSL false; otherwise UseSLP loads the matching entry or, if
                    // none matches, clears PassKey and resets Password.
                    if (dictSLP.Count == 0)
                    {
                        AddSLP(ServerAddress, LoginName, PassKey, CertThumbprint, true, false, IsSysLogin);
                    }
                    else
                    {
                        UseSLP(ServerAddress, LoginName);
                    }
                }
                finally
                {
                    if (isMutexOwner)
                    {
                        mutexObj.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the address, the login and three flags, then replaces every SLP value with the
        /// in-memory entries, all while holding the shared mutex with a 5000 ms wait.
        /// </summary>
        protected virtual void SetValues(RegistryKey key)
        {
            string mutexId = string.Format(@"Global\{{{0}}}", "PelvaTorSettings");
            bool createdNew;
            MutexAccessRule allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mSec = new MutexSecurity();
            mSec.AddAccessRule(allowEveryoneRule);

            using (Mutex mutexObj = new Mutex(false, mutexId, out createdNew, mSec))
            {
                bool isMutexOwner = false;
                try
                {
                    try
                    {
                        isMutexOwner = mutexObj.WaitOne(5000, false);
                        if (!isMutexOwner)
                        {
                            throw new TimeoutException("Timeout waiting for exclusive access");
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // The previous instance of the app closed without releasing the mutex object - treat as completed
                        isMutexOwner = true;
                    }

                    key.SetValue("Ip", ServerAddress);
                    key.SetValue("Login", LoginName);
                    key.SetValue("IsAutoLogin", isAutoLogin);
                    key.SetValue("ClientSelectionOnLogin", ClientSelectionOnLogin);
                    key.SetValue("CheckCertRevocation", CheckCertRevocation);

                    // Old SLP values are deleted first, so a shorter list leaves no stale entries
                    // with higher numbers.
                    string[] valueNames = key.GetValueNames();
                    foreach (string keyValueName in valueNames)
                    {
                        if (keyValueName.StartsWith("SLP"))
                        {
                            key.DeleteValue(keyValueName);
                        }
                    }
                    int idx = 0;
                    foreach (string server in dictSLP.Keys)
                    {
                        Dictionary<string, SLP> slp = dictSLP[server];
                        foreach (string login in slp.Keys)
                        {
                            SLP serverLogin = slp[login];
                            // idx keeps counting across servers; for example, two logins on server
                            // A and one on server B are written as SLP0, SLP1 and SLP2, in
                            // dictionary order.
                            key.SetValue(string.Format("SLP{0}", idx++), serverLogin.ToString());
                        }
                    }
                }
                finally
                {
                    if (isMutexOwner)
                    {
                        mutexObj.ReleaseMutex();
                    }
                }
            }
        }

        #endregion 

        #region public methods 

        /// <summary>
        /// Restores the defaults but leaves the remembered pairs, the auto-login flag,
        /// ClientSelectionOnLogin and PID untouched.
        /// </summary>
        public virtual void Reset()
        {
            ServerIP        = DefAddress;
            ServerPort      = TzTypesSettings.ServerPort;
            // The address is built by TzTypesSettings from DefAddress and the default port.
            ServerAddress   = TzTypesSettings.GetServerAddress(ServerIP, ServerPort);
            LoginName       = DefLoginName;
            Password        = DefPassword;
            ServerInstance  = string.Empty;
            PassKey         = string.Empty;
            rsaPassword     = null;
            IsCrypted       = false;
            // With Type USER or SYS, the getter ignores this stored flag.
            IsSysLogin      = false;
            IsSSO           = false;
            CertThumbprint  = string.Empty;
            UseSSL          = false;
            SavePassword    = true;
            CheckCertRevocation = false;
        }

        /// <summary>
        /// Returns true when a key was read without error; any exception, including a mutex
        /// timeout, yields false and may leave the fields partly loaded.
        /// </summary>
        public virtual bool Load()
        {
            bool isOk = false;
            try
            {
                // HKCU is opened writable because LoadValue deletes the PASSKEY and USESSL values
                // after reading them.
                RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(REG_KEY, true);
                if (key != null)
                {
                    GetValues(key);
                    key.Close();
                    isOk = true;
                }
                else
                {
                    // Try localmachine if current user failed
                    key = OpenKey(true, true);
                    // The HKLM key was opened writable and so created if absent; an empty key
                    // still counts as success, with defaults applied by GetValues.
                    if (key != null)
                    {
                        GetValues(key);
                        key.Close();
                        isOk = true;
                    }
                }
            }
            catch { }
            return isOk;
        }

        public virtual bool Save()
        {
            return Save(false);
        }

        /// <summary>
        /// Writes to HKCU or HKLM, creating the key if needed; returns false when read-only or when
        /// any exception occurs.
        /// </summary>
        public bool Save(bool isLocalMachine)
        {
            if (IsReadOnly) return false;

            bool isOk = false;
            try
            {
                RegistryKey key = OpenKey(true, isLocalMachine);
                if (key != null)
                {
                    SetValues(key);
                    key.Close();
                    isOk = true;
                }
            }
            catch { }
            return isOk;
        }

        /// <summary>
        /// Writes the current settings to both HKLM and HKCU, creating the keys; unlike Save,
        /// exceptions reach the caller.
        /// </summary>
        public void CreateReg()
        {
            RegistryKey key = OpenKey(true, true);
            if (key != null)
            {
                SetValues(key);
                key.Close();
            }

            key = OpenKey(true, false);
            if (key != null)
            {
                SetValues(key);
                key.Close();
            }
        }


        /// <summary>
        /// Removes the whole key tree from HKCU and then from HKLM; each hive's failure is ignored
        /// separately, so a failure in one does not block the other.
        /// </summary>
        public void DeleteReg()
        {
            RegistryKey key = null;
            try
            {
                // Opened only to check that the key exists before deleting its tree.
                key = OpenKey(false, false);
                if (key != null)
                {
                    key.Close();
                    RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32).DeleteSubKeyTree(REG_KEY);
                }
            }
            catch { }

            try
            {
                key = OpenKey(false, true);
                if (key != null)
                {
                    key.Close();
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).DeleteSubKeyTree(REG_KEY);
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds or updates the entry for this server and login, matched without regard to case; an
        /// existing entry is changed in place and takes the new spelling, while its dictionary keys
        /// stay as they were.
        /// </summary>
        public void AddSLP(string server, string login, string passKey, string certThumbprint, bool savePassword, bool useSSL, bool isSysLogin)
        {
            // A null thumbprint becomes empty; server and login must not be null, since ToUpper is
            // called on them.
            if (certThumbprint == null) certThumbprint = string.Empty;
            string serverKey     = server.ToUpper();
            string loginKey      = login.ToUpper();

            Dictionary<string, SLP> slp;
            if (dictSLP.ContainsKey(serverKey))
            {
                slp = dictSLP[serverKey];
            }
            else
            {
                slp = new Dictionary<string, SLP>();
                dictSLP.Add(serverKey, slp);
            }

            SLP serverLogin;
            if (slp.ContainsKey(loginKey))
            {
                serverLogin = slp[loginKey];
            }
            else
            {
                serverLogin = new SLP();
                slp.Add(loginKey, serverLogin);
            }
            serverLogin.server = server;
            serverLogin.login  = login;
            // Unless savePassword is true, the pass key is stored as empty, so CheckSLP then
            // matches only an empty pass key.
            serverLogin.passKey = savePassword ? passKey : string.Empty;
            serverLogin.certThumbprint = certThumbprint;
            serverLogin.useSSL = useSSL;
            serverLogin.isSysLogin = isSysLogin;
        }

        /// <summary>
        /// Makes server the current address; if an entry exists for server and login, copies its
        /// fields into the current settings and returns true, otherwise clears PassKey, resets
        /// Password and returns false.
        /// </summary>
        public bool UseSLP(string server, string login)
        {
            string serverKey = server.ToUpper();
            this.ServerAddress = server;

            if (dictSLP.ContainsKey(serverKey))
            {
                Dictionary<string, SLP> slp = dictSLP[serverKey];
                string loginKey = login.ToUpper();
                if (slp.ContainsKey(loginKey))
                {
                    SLP serverLogin = slp[loginKey];
                    ServerAddress = serverLogin.server;
                    LoginName = serverLogin.login;
                    PassKey = serverLogin.passKey;
                    // A stored pass key leaves Password empty; otherwise the default password
                    // applies.
                    Password = string.IsNullOrEmpty(PassKey) ? DefPassword : string.Empty;
                    CertThumbprint = serverLogin.certThumbprint;
                    UseSSL = serverLogin.useSSL;
                    IsSysLogin = serverLogin.isSysLogin;
                    return true;
                }
            }
            else if (server.Contains(":"))
            {
                // Reached only when no entry exists for the exact address: for example, 'srv:N',
                // where N equals TzTypesSettings.ServerPort, retries as 'srv' if that host has
                // entries; any other port, or non-numeric text (parsed as 0), falls through.
                int port = 0;
                int idx = server.IndexOf(':');
                int.TryParse(server.Substring(idx + 1), out port);
                if (port != 0 && 
                    port == TzTypesSettings.ServerPort)
                {
                    server = server.Substring(0, idx);
                    if (dictSLP.ContainsKey(server.ToUpper()))
                    {
                        return UseSLP(server, login);
                    }
                }
            }
            PassKey = string.Empty;
            Password = DefPassword;
            return false;
        }

        /// <summary>
        /// Uses the same lookup and port fallback as UseSLP but only compares the stored pass key
        /// with passKey by exact string equality; it still sets ServerAddress as a side effect.
        /// </summary>
        public bool CheckSLP(string server, string login, string passKey)
        {
            string serverKey = server.ToUpper();
            this.ServerAddress = server;

            if (dictSLP.ContainsKey(serverKey))
            {
                Dictionary<string, SLP> slp = dictSLP[serverKey];
                string loginKey = login.ToUpper();
                if (slp.ContainsKey(loginKey))
                {
                    SLP serverLogin = slp[loginKey];
                    return serverLogin.passKey == passKey;
                }
            }
            else if (server.Contains(":"))
            {
                int port = 0;
                int idx = server.IndexOf(':');
                int.TryParse(server.Substring(idx + 1), out port);
                if (port != 0 && 
                    port == TzTypesSettings.ServerPort)
                {
                    server = server.Substring(0, idx);
                    if (dictSLP.ContainsKey(server.ToUpper()))
                    {
                        return CheckSLP(server, login, passKey);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Drops every login remembered for the server; an unknown server leaves the list
        /// unchanged.
        /// </summary>
        public void DeleteSLP(string server)
        {
            string serverKey = server.ToUpper();
            if (dictSLP.ContainsKey(serverKey))
            {
                dictSLP.Remove(serverKey);
            }
        }

        /// <summary>
        /// Lists localhost, this machine and the discovered instances without duplicates (ignoring
        /// case, keeping the first spelling), then adds one address for each remembered server not
        /// already listed.
        /// </summary>
        public string[] GetServers()
        {
            List<string> serverAddresses = new List<string>();
            Dictionary<string, object> dict = new Dictionary<string, object>();

            List<string> availableServers = new List<string>{ "localhost", Environment.MachineName };
            foreach (ObbenixInstance instance in TzTypesSettings.GetServerInstances())
            {
                availableServers.Add(instance.serverAddressName);
            }
                        
            foreach (string addr in availableServers)
            {
                string addrUpper = addr.ToUpper();
                if (!dict.ContainsKey(addrUpper))
                {
                    dict.Add(addrUpper, null);
                    serverAddresses.Add(addr);
                }
            }
            foreach (string addr in dictSLP.Keys)
            {
                if (!dict.ContainsKey(addr))
                {
                    dict.Add(addr, null);
                    Dictionary<string, SLP> slp1 = dictSLP[addr];
                    // Takes the server spelling from the first entry only, then stops.
                    foreach (SLP sp1 in slp1.Values)
                    {
                        serverAddresses.Add(sp1.server);
                        break;
                    }
                }
            }
            return serverAddresses.ToArray();
        }

        /// <summary>
        /// Returns the distinct logins (ignoring case) remembered for server, sorted; an unknown
        /// server, after the default-port fallback, gives just TopUser.
        /// </summary>
        public List<string> GetLogins(string server)
        {
            List<string> loginNames = new List<string>();
            try
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                string serverKey = server.ToUpper();
                if (!dictSLP.ContainsKey(serverKey))
                {
                    if (serverKey.Contains(":"))
                    {
                        int port = 0;
                        int idx = server.IndexOf(':');
                        int.TryParse(server.Substring(idx + 1), out port);
                        if (port != 0 && 
                            port == TzTypesSettings.ServerPort)
                        {
                            server = server.Substring(0, idx);
                            if (dictSLP.ContainsKey(server.ToUpper()))
                            {
                                return GetLogins(server);
                            }
                        }
                    }
                    // The literal TopUser is returned here rather than DefLoginName, so an
                    // override of DefLoginName does not change this result.
                    loginNames.Add("TopUser");
                    return loginNames;
                }

                Dictionary<string, SLP> slp = dictSLP[serverKey];
                foreach (SLP serverLogin in slp.Values)
                {
                    string loginKey = serverLogin.login.ToUpper();
                    if (!dict.ContainsKey(loginKey))
                    {
                        dict.Add(loginKey, null);
                        loginNames.Add(serverLogin.login);
                    }
                }
                return loginNames;
            }
            finally
            {
                // Sorts the same list object that is being returned, so callers receive it sorted;
                // in the recursive branch, the inner call has already sorted its own list.
                if (loginNames != null)
                {
                    loginNames.Sort();
                }
            }
        }

        #endregion 
    }
}
