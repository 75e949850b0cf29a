/*
 * Loads a license XML document through a license proxy session and answers license questions with
 * XPath queries on it, such as status, expiration, module counts and mobile clients. The document
 * text and its license key are cached per license file path in static dictionaries that every
 * instance shares and that `sync` guards. Init rebuilds the document from that cache or, on a
 * miss, opens a proxy session, queries the XML and fills both caches; Done only marks the instance
 * inactive. The import and mobile-access methods evict the file's cache entries, run one proxy
 * call inside a session and reload the XML. A FileSystemWatcher evicts entries when .lic files
 * change, and per-instance memos of lookups, status and license type last until
 * ResetXmlCacheValues clears them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using IxtaVik;

namespace IxtaVik
{
    /// <summary>
    /// Each instance is bound to one license file path, resolved in the constructor. Static members
    /// are shared by all instances: the two caches are guarded by `sync`, and proxy sessions are
    /// serialized by `locker`.
    /// </summary>
    public class TzServerLicenseInstance
    {
        private const string installationPath = "/license/installation";
        private const string statusPath = "/license/status";
        private const string typePath = "/license/type";
        /// <summary>
        /// Relative names like this are joined onto a section path with "/" by GetXMLValue; for
        /// example, GetTypeValue("id") selects /license/type/id.
        /// </summary>
        private const string licenseTypePath = "id";        
        private const string autoRenewPath = "auto-renew";
        private const string autoRenewDaysPath = "auto-renew-days";

        /// <summary>
        /// The leading slash makes the joined path /license/installation//valid-through, an XPath
        /// that matches a valid-through element at any depth below installation.
        /// </summary>
        private const string licenseRentExpirationDays = "/valid-through";
        
        
        /// <summary>
        /// Joined the same way as licenseRentExpirationDays, this matches an expired element at any
        /// depth below /license/installation.
        /// </summary>
        private const string licenseExpired = "/expired";
        /// <summary>
        /// Read from the status section by GetCurrentInstallationCode, giving
        /// /license/status/currentinstallationcode.
        /// </summary>
        private const string installationCodePath = "currentinstallationcode";
        private const string licenseRolePath = "/license/network";
        private const string companyPath = "registeredcustomer/company";
        private const string firstnamePath = "registeredcustomer/firstname";
        private const string surnamePath = "registeredcustomer/surname";
        private const string emailPath = "registeredcustomer/email";
        /// <summary>
        /// Used directly, not through GetXMLValue, so GetMobileClientsList reads it without the
        /// per-instance memo.
        /// </summary>
        private const string mobileLicensePath = "/license/network/mobileclients";
        /// <summary>
        /// Fallback lifetime for an expireable license that has no valid-through value:
        /// ExpirationDate becomes the install date plus 30 days.
        /// </summary>
        private const int demoDaysCount = 30;

        /// <summary>
        /// Null until Init runs, so LicenseXML, HasLicenseData and the XPath lookups need Init
        /// first. Done does not clear it.
        /// </summary>
        private XmlDocument m_licenseXML;
        private string m_licenseFileName = string.Empty;
        /// <summary>
        /// Set true by a successful Init and false by Done. While false, GetLicenseStatus yields
        /// Demo and GetProtectResult yields NotLicensed.
        /// </summary>
        private bool m_isActive = false;
        private string m_lastErrorMessage = string.Empty;
        /// <summary>
        /// Written by GetLicenseStatus. GetProtectResult returns any non-OK value stored here
        /// before running its checks, so a failure sticks until Done resets this field to OK.
        /// </summary>
        private TzLicenseProtectResult m_initProtectResult = TzLicenseProtectResult.OK;

        /// <summary>
        /// A new proxy is created by every LicenseOpenSession; LoadXml and the import methods use
        /// it while the session is open.
        /// </summary>
        private TzLicenseProxyManager licManager = null;
        private string m_Session = string.Empty;
        /// <summary>
        /// Copied from the static IsDemo when the instance is built; later changes to IsDemo do not
        /// reach this field.
        /// </summary>
        private bool m_isForcedDemo = IsDemo;
        /// <summary>
        /// GetProtectResult runs the protect-attribute checks only while this is false, and LoadXml
        /// sets it to false.
        /// </summary>
        private bool m_fromXML = false;

        /// <summary>
        /// Result of CheckProtectValue: errorNode covers a missing node or a missing protect
        /// attribute, and errorCalculation covers a protect value that does not match the one
        /// recomputed.
        /// </summary>
        private enum TzProtectionError
        {
            OK = 0, errorNode=1, errorCalculation=2
        }

       

        private static IntPtr ptrLicense = IntPtr.Zero;
        /// <summary>
        /// Memoizes XPath results by path string. Values can be strings, ints or TzProtectionError,
        /// so each path must always be read with the same result type. The comparer ignores case,
        /// so paths that differ only in case share one entry.
        /// </summary>
        private ConcurrentDictionary<string, object> _dictCache = new ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        
        
        private static object sync = new object();
        /// <summary>
        /// Keyed by full license file path, as passed to Init and reported by the watcher; holds
        /// the document's OuterXml for cache-hit Inits.
        /// </summary>
        private static Dictionary<string, string> LicenseFilesCache = new Dictionary<string, string>();
        /// <summary>
        /// Same keys as LicenseFilesCache; holds the license key read when the entry was added, and
        /// GetLicenseCodeByPath reads it.
        /// </summary>
        private static Dictionary<string, string> LicenseCodesCache = new Dictionary<string, string>();
        /// <summary>
        /// Kept in a static field, so the watcher stays reachable and goes on raising events for
        /// the life of the process.
        /// </summary>
        private static FileSystemWatcher watcher;
        /// <summary>
        /// Process-wide gate for proxy sessions. It starts signaled; LicenseOpenSession waits on it
        /// and resets it, and LisenseCloseSession sets it again, so at most one session at a time
        /// proceeds past the wait.
        /// </summary>
        private static ManualResetEvent locker = new ManualResetEvent(true);
        /// <summary>
        /// LisenseCloseSession signals the gate only when this is true, so an instance that never
        /// opened a session does not release someone else's.
        /// </summary>
        private bool isLocked = false;
        /// <summary>
        /// When true, QueryLicense returns 0 and QueryProtectCode returns empty for every instance;
        /// new instances also copy it into m_isForcedDemo.
        /// </summary>
        public static bool IsDemo = false;

     

        /// <summary>
        /// Runs once before first use. Any exception is logged and swallowed; if it happens before
        /// EnableRaisingEvents, cache entries are then never evicted on file changes.
        /// </summary>
        static TzServerLicenseInstance()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "static .ctor");
            try
            {
                ptrLicense = TzUtils.LoadLibrary(TzTypesSettings.LicDllPath);
                watcher = new FileSystemWatcher();
                watcher.Path = TzTypesSettings.GetCommonAppDirectory();                      
                // Only *.lic files in the common application directory and its subdirectories
                // raise events, and change events come from write-time and name changes.
                watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.DirectoryName;
                watcher.Filter = "*.lic";
                watcher.Changed += new FileSystemEventHandler(OnChanged);
                watcher.Created += new FileSystemEventHandler(OnChanged);
                watcher.Deleted += new FileSystemEventHandler(OnChanged);
                watcher.Renamed += new RenamedEventHandler(OnRenamed);
                watcher.IncludeSubdirectories = true;
                watcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                TzTypesSettings.LogException("TzServerLicenseInstance", ex);               
            }
        }

        /// <summary>
        /// If the directory cannot be created, GetLicenseFilePath returns empty and the instance
        /// works with an empty file name.
        /// </summary>
        public TzServerLicenseInstance(string licFileName)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", ".ctor");
            this.m_licenseFileName = GetLicenseFilePath(licFileName);
        }

        /// <summary>
        /// Runs on a watcher thread. It drops both cache entries for the changed path, so the next
        /// Init for that file opens a proxy session and reads fresh data. Keys must equal
        /// e.FullPath exactly, since both dictionaries use the default comparer.
        /// </summary>
        private static void OnChanged(object source, FileSystemEventArgs e)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance.OnChanged", "before lock", e.FullPath);
            lock (sync)
            {
                if (LicenseFilesCache.ContainsKey(e.FullPath))
                {
                    LicenseFilesCache.Remove(e.FullPath);
                }
                if (LicenseCodesCache.ContainsKey(e.FullPath))
                {
                    LicenseCodesCache.Remove(e.FullPath);
                }
            }
            TzTypesSettings.Trace("TzServerLicenseInstance.OnChanged", "after lock", e.FullPath);
        }

        /// <summary>
        /// Only the old path is evicted; a file under the new name is cached on its first Init.
        /// </summary>
        private static void OnRenamed(object source, RenamedEventArgs e)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance.OnRenamed", "before lock", e.FullPath);
            lock (sync)
            {
                if (LicenseFilesCache.ContainsKey(e.OldFullPath))
                {
                    LicenseFilesCache.Remove(e.OldFullPath);
                }
                if (LicenseCodesCache.ContainsKey(e.OldFullPath))
                {
                    LicenseCodesCache.Remove(e.OldFullPath);
                }
            }
            TzTypesSettings.Trace("TzServerLicenseInstance.OnRenamed", "after lock", e.FullPath);
        }


        public string LicenseXML
        {
            get
            {
                TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseXML");
                return m_licenseXML.OuterXml;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
        }

        public string Company
        {
            get
            {
                return GetInstallationValue(TzServerLicenseInstance.companyPath);
            }
        }

        public string FirstName
        {
            get
            {
                return GetInstallationValue(TzServerLicenseInstance.firstnamePath);
            }
        }

        public string Surname
        {
            get
            {
                return GetInstallationValue(TzServerLicenseInstance.surnamePath);
            }
        }

        public string Email
        {
            get
            {
                return GetInstallationValue(TzServerLicenseInstance.emailPath);
            }
        }

        /// <summary>
        /// Non-expireable licenses never expire (MaxValue). Otherwise valid-through is parsed with
        /// long.Parse as whole OLE Automation days, so a fractional value throws FormatException.
        /// An empty or missing value falls back to install date plus demoDaysCount.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                if (!IsExpireable)
                {
                    return DateTime.MaxValue;
                }
                else
                {
                    string expirationDays = GetInstallationValue(TzServerLicenseInstance.licenseRentExpirationDays);
                    if (!string.IsNullOrEmpty(expirationDays))
                    {
                       return DateTime.FromOADate(long.Parse(expirationDays));
                    }
                    return TzUtility.GetData().InstallDate.AddDays(demoDaysCount);
                }                
            }
        }

        public int ExpireDays
        {
            get
            {
                // Counts today as a remaining day: expiring today gives 0 + 1 = 1, expiring
                // tomorrow gives 2, and having expired yesterday gives 0.
                return IsExpireable ? ExpirationDate.Subtract(DateTime.Today).Days + 1 : int.MaxValue;
            }
        }

        public bool IsExpired
        {
            get
            {
                string val = GetInstallationValue(TzServerLicenseInstance.licenseExpired);
                if (IsExpireable)
                {
                    // An expired value of exactly 1 marks the license expired outright; an empty
                    // value or any other integer falls back to the date comparison, and a
                    // non-numeric value makes int.Parse throw.
                    return string.IsNullOrEmpty(val) || int.Parse(val) != 1 ? ExpirationDate.Date < DateTime.Today : true;
                }
                else
                {
                    return false;
                }                
            }
        }

        public bool IsAutoRenew
        {
            get
            {
                // Both calls hit the same memo entry; any value other than 1 under
                // /license/type/auto-renew means no auto-renew.
                return IsExpireable && !string.IsNullOrEmpty(GetTypeValue(TzServerLicenseInstance.autoRenewPath)) && int.Parse(GetTypeValue(TzServerLicenseInstance.autoRenewPath)) == 1;
            }
        }

        public int AutoRenewDays
        {
            get
            {
                // A missing node and an empty value both give 0, because GetXMLValue returns empty
                // for a missing node.
                if (!IsExpireable || string.IsNullOrEmpty(GetTypeValue(TzServerLicenseInstance.autoRenewDaysPath)))
                {
                    return 0;
                }
                else
                {
                    return int.Parse(GetTypeValue(TzServerLicenseInstance.autoRenewDaysPath));
                }
            }
        }

        private TzLicenseType? _licenseTypeCache = null;
        /// <summary>
        /// A missing or empty /license/type/id maps to Test; otherwise the integer is cast to the
        /// enum unchecked. The result is memoized until ResetXmlCacheValues runs.
        /// </summary>
        public TzLicenseType LicenseType      
        {
            get
            {
                if (!_licenseTypeCache.HasValue)
                {
                    _licenseTypeCache = (TzLicenseType)(GetTypeValue(TzServerLicenseInstance.licenseTypePath) == ""
                       ? (int)TzLicenseType.Test
                       : int.Parse(GetTypeValue(TzServerLicenseInstance.licenseTypePath)));
                }

                return _licenseTypeCache.Value;
            }
        }

        

        public DateTime FileDate
        {
            get
            {
                // A missing file reports the current time rather than failing.
                return File.Exists(this.m_licenseFileName) ? File.GetLastWriteTime(this.m_licenseFileName) : DateTime.Now;
            }
        }

        public bool IsForcedDemo
        {
            get { return m_isForcedDemo; }
            set { m_isForcedDemo = value; }
        }

        private bool HasLicenseData
        {
            get
            {                
                // Reads the document directly, not through the memo, and needs Init to have
                // created m_licenseXML.
                return m_licenseXML.SelectSingleNode(installationPath) != null;
            }
        }

        /// <summary>
        /// Resolves the path through TzLicenseServer and creates its directory; on any failure it
        /// returns empty instead of throwing.
        /// </summary>
        private string GetLicenseFilePath(string path)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "GetLicenseFilePath: " + path);
            string filename = TzLicenseServer.GetLicenseFilePath(path);
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }
            }
            catch
            {
                return string.Empty;
            }
            return filename;
        }

        /// <summary>
        /// Returns empty without touching the proxy when the file is absent. Otherwise it runs a
        /// full Init/Done cycle, so the key comes from the document Init leaves, whether from cache
        /// or from a proxy session.
        /// </summary>
        public string GetLicenseCode(string ASession)
        {            
            if (!File.Exists(this.m_licenseFileName))
            {
                return string.Empty;
            }

            this.Init(ASession);
            string liceneKey = GetLicenseKey();
            this.Done();
            return liceneKey;
        }
        

        /// <summary>
        /// The per-instance memo is cleared first so lookups never reuse values from a previous
        /// document. A cache hit rebuilds the document without a proxy session and returns 0. On a
        /// miss, a failed LoadXml leaves num at 0, so the return is 0 while IsActive stays false;
        /// callers need both.
        /// </summary>
        public int Init(string ASession)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance.Init", "before lock", ASession);

            this.ResetXmlCacheValues();

            lock (sync)
            {
                if (LicenseFilesCache.ContainsKey(m_licenseFileName))
                {
                    this.m_Session = ASession;

                    string xmlData = LicenseFilesCache[m_licenseFileName];
                    this.m_licenseXML = new XmlDocument();
                    this.m_licenseXML.LoadXml(xmlData);
                                     
                    this.m_isActive = true;
                    TzTypesSettings.Trace("TzServerLicenseInstance.Init", "after lock from cache", ASession);
                    return 0;
                }
                else
                {       								
                    this.m_Session = ASession;
                    this.m_licenseXML = new XmlDocument();
                    this.m_isActive = false;

                    int num = 0;

                    try
                    {
                        // LicenseOpenSession can throw on its 15-second wait; the finally below
                        // still runs the close.
                        num = LicenseOpenSession();
                        if (num != 0)
                        {
                            this.ShowErrorMsg();
                            return num;
                        }

                        this.m_isActive = num == 0;
                        if (this.m_isActive)
                        {
                            this.m_isActive = (this.LoadXml() == 0);
                        }

                        if (this.m_isActive)
                        {
                            // Both caches are filled inside the same sync lock that checked
                            // ContainsKey, so Add never meets an existing key. Only a successfully
                            // loaded document is cached.
                            LicenseFilesCache.Add(m_licenseFileName, this.m_licenseXML.OuterXml);
                            // LoadXml cleared the memo before loading, so this reads the key from
                            // the document just loaded.
                            LicenseCodesCache.Add(m_licenseFileName, GetLicenseKey());
                        }
                    }

                    finally
                    {
                        // Closes the proxy session and re-signals the gate on every exit path,
                        // including the early return on a failed open.
                        this.LisenseCloseSession();
                    }

                    TzTypesSettings.Trace("TzServerLicenseInstance.Init", "after lock not from cache", ASession);
                    return num;
                }
            }



        }

        /// <summary>
        /// Leaves the loaded document and the memoized values in place; only activity and the
        /// stored protect result are reset, so the next GetProtectResult starts from OK.
        /// </summary>
        public int Done()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "Done");
            this.m_isActive = false;
            this.m_initProtectResult = TzLicenseProtectResult.OK;
            return 0;
        }

        /// <summary>
        /// Needs an open session, since it calls the proxy. It asks for property code "1". A proxy
        /// error records the message and returns its code, and empty data returns -1 while keeping
        /// the old document. On success the memo is cleared before the new XML replaces the
        /// document.
        /// </summary>
        private int LoadXml()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LoadXml");
            string Acode = "1";
            string strData = string.Empty;

            m_fromXML = false;
            int num2 = this.licManager.queryProperty(ref Acode, ref strData);
            if (num2 != 0)
            {
                this.ShowErrorMsg();
            }
            else if (strData != string.Empty)
            {
                this.ResetXmlCacheValues();
                this.m_licenseXML.LoadXml(strData);
            }
            else
                num2 = -1;

            return num2;
        }

        /// <summary>
        /// Any license type other than Normal expires. A Normal license expires only when its
        /// status is Demo and demo is not forced. Status is computed with checkExpired false, so
        /// evaluating this from IsExpired does not recurse back into an expiration check.
        /// </summary>
        private bool IsExpireable
        {
            get             
            {
                return this.LicenseType != TzLicenseType.Normal || (this.Status == TzLicenseStatus.Demo && !m_isForcedDemo);
            }
        }

		
		public string GetLastErrorMsg()
		{
			return m_lastErrorMessage;
		}

        

        /// <summary>
        /// Waits up to 15000 ms for the session gate, throwing on timeout, then closes it for other
        /// sessions. The proxy may rewrite m_Session and m_licenseFileName through the ref
        /// arguments.
        /// </summary>
        private int LicenseOpenSession()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseOpenSession");

            if (!locker.WaitOne(15000, false))
                throw new Exception("LicenseOpenSession timeout expired");

            locker.Reset();
            isLocked = true;
            licManager = new TzLicenseProxyManager();

            int res = licManager.openSession(ref this.m_Session, ref this.m_licenseFileName);
            if (res != 0)
            {
                ShowErrorMsg();
            }

            return res;
        }

        private void LisenseCloseSession()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LisenseCloseSession");
            // The finally releases the gate even if closeSession throws.
            try
            {
                if (this.licManager != null)
                {
                    this.licManager.closeSession();
                }
            }
            finally
            {
                if (isLocked)
                {
                    locker.Set();
                }
            }
        }

        
        /// <summary>
        /// Evicts this file's cache entries so the next Init reads from the proxy again, then
        /// imports inside one session and reloads this instance's document. The reload is not
        /// written back to the static cache. The document must already exist, so Init has to run
        /// first.
        /// </summary>
        public int LicenseImportData(ref string AData)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseImportData");
            try
            {
                lock (sync)
                {
                    if (LicenseFilesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseFilesCache.Remove(m_licenseFileName);
                    }
                    if (LicenseCodesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseCodesCache.Remove(m_licenseFileName);
                    }
                }

                int res = LicenseOpenSession();
                if (res != 0)
                {
                    ShowErrorMsg();

                    return res;
                }

                res = licManager.importData(ref AData);
                if (res != 0)
                {
                    ShowErrorMsg();
                }
                else
                {
                    res = LoadXml();
                }

                return res;
            }
            finally
            {
                LisenseCloseSession();
            }
        }

        /// <summary>
        /// Follows the same evict, open, call, reload and close sequence as LicenseImportData, with
        /// the proxy's emergency-code import.
        /// </summary>
        public int LicenseImportEmergencyCode(ref string emergencyCode)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseImportEmergencyCode");

            try
            {
                lock (sync)
                {
                    if (LicenseFilesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseFilesCache.Remove(m_licenseFileName);
                    }
                    if (LicenseCodesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseCodesCache.Remove(m_licenseFileName);
                    }
                }

                int res = LicenseOpenSession();
                if (res != 0)
                {
                    ShowErrorMsg();

                    return res;
                }

                res = licManager.importEmergencyCode(ref emergencyCode);
                if (res != 0)
                {
                    ShowErrorMsg();
                }
                else
                {
                    res = LoadXml();
                }

                return res;
            }
            finally
            {
                LisenseCloseSession();
            }
        }

        /// <summary>
        /// Same sequence as LicenseImportData; on success the reloaded document includes the
        /// registered mobile client.
        /// </summary>
        public int LicenseRegisterMobileAccess(ref string computername, ref string installationCode)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseRegisterMobileAccess");

            try
            {
                lock (sync)
                {
                    if (LicenseFilesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseFilesCache.Remove(m_licenseFileName);
                    }
                    if (LicenseCodesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseCodesCache.Remove(m_licenseFileName);
                    }
                }

                int res = LicenseOpenSession();
                if (res != 0)
                {
                    ShowErrorMsg();

                    return res;
                }

                res = licManager.registerMobileAccess(ref computername, ref installationCode);
                if (res != 0)
                {
                    ShowErrorMsg();
                }
                else
                {
                    res = LoadXml();
                }

                return res;
            }
            finally
            {
                LisenseCloseSession();
            }
        }

        /// <summary>
        /// Same sequence as the other proxy calls; res lives outside the try so the value from
        /// LoadXml is returned after the session closes.
        /// </summary>
        public int LicenseUnregisterMobileAccess(ref string computername, ref string installationCode)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "LicenseUnregisterMobileAccess");

            int res = 0;
            try
            {
                lock (sync)
                {
                    if (LicenseFilesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseFilesCache.Remove(m_licenseFileName);
                    }
                    if (LicenseCodesCache.ContainsKey(m_licenseFileName))
                    {
                        LicenseCodesCache.Remove(m_licenseFileName);
                    }
                }

                res = LicenseOpenSession();
                if (res != 0)
                {
                    ShowErrorMsg();

                    return res;
                }

                res = licManager.unregisterMobileAccess(ref computername, ref installationCode);
                if (res != 0)
                {
                    ShowErrorMsg();

                    return res;
                }

                res = LoadXml();
            }
            finally
            {
                LisenseCloseSession();
            }

            return res;
        }

        private TzLicenseStatus? _statusCache = null;
        /// <summary>
        /// Memoized result of GetLicenseStatus for the application's major version, minor 0 and no
        /// expiration check; Init and LoadXml clear it.
        /// </summary>
        public TzLicenseStatus Status
        {
            get
            {
                if (!_statusCache.HasValue)
                {
                    _statusCache = GetLicenseStatus(TzLicenseServer.ApplicationVersionMajor,0, false);
                }

                return _statusCache.Value;
            }
        }

        /// <summary>
        /// A non-expireable license never needs action. An expireable one needs none only if it is
        /// not expired, at least AutoRenewDays days remain, and neither type nor status is Demo.
        /// For example, 10 days left with AutoRenewDays 14 fails 10 &gt;= 14 and yields AutoUpdate
        /// or AskUpdate, depending on the auto-renew flag.
        /// </summary>
        public TzLicenseAction GetLicenseAction()
        {
            if (IsExpireable)
            {
                if (!this.IsExpired && ExpirationDate.Date.Subtract(DateTime.Today).Days >= AutoRenewDays && LicenseType != TzLicenseType.Demo && Status != TzLicenseStatus.Demo)
                {
                    return TzLicenseAction.None;
                }
                else
                {
                    return this.IsAutoRenew ? TzLicenseAction.AutoUpdate : TzLicenseAction.AskUpdate;
                }
            }

            return TzLicenseAction.None;            
        }

        /// <summary>
        /// A missing node yields an empty string, so callers cannot tell a missing node from an
        /// empty one. The joined path is the memo key.
        /// </summary>
        private string GetXMLValue(params string[] paths)
        {
            return this.GetCachedNodeValue(string.Join("/", paths), x => x?.InnerXml ?? string.Empty);
        }

        /// <summary>
        /// The first request for a path runs the XPath and stores the converted result; later
        /// requests return the stored object cast to T without reading the document again.
        /// </summary>
        private T GetCachedNodeValue<T>(string path, Func<XmlNode, T> getNodeValue)
        {
            return (T)_dictCache.GetOrAdd(path, x =>
            {
                TzTypesSettings.Trace("TzServerLicenseInstance.GetCachedNodeValue", path);
                return getNodeValue(this.m_licenseXML.SelectSingleNode(path));
            });
        }

        public string GetInstallationValue(string path)
        {
            return this.GetXMLValue(TzServerLicenseInstance.installationPath, path);
        }

        public string GetTypeValue(string path)
        {
            return this.GetXMLValue(TzServerLicenseInstance.typePath, path);
        }

        public string GetLicenseKey()
        {
            return this.GetInstallationValue("licensekey");
        }

        public string GetStatusValue(string path)
        {
            return this.GetXMLValue(TzServerLicenseInstance.statusPath, path);
        }

        public string GetRoleValue(string path)
        {
            return this.GetXMLValue(licenseRolePath, path);
        }

        private TzLicenseStatus? _statusCacheWithExpiration = null;
        /// <summary>
        /// The first call's version numbers fix the memoized result; later calls with other
        /// versions get the same value until Init or LoadXml clears it.
        /// </summary>
        public TzLicenseStatus GetLicenseStatus(int versionMajor, int versionMinor)
        {
            if (!_statusCacheWithExpiration.HasValue)
            {
                _statusCacheWithExpiration = GetLicenseStatus(versionMajor, versionMinor, true);
            }

            return _statusCacheWithExpiration.Value;
        }


        /// <summary>
        /// Starts at Demo and stores the protect result in m_initProtectResult. With a valid
        /// result, validinstallation 1 gives Normal; other failures, such as LicenseExpired, leave
        /// Demo. Emergency mode applies only when the result is NotLicensed and
        /// emergencymode/active is 1.
        /// </summary>
        public TzLicenseStatus GetLicenseStatus(int versionMajor, int versionMinor, bool checkExpired)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "GetLicenseStatus");

            TzLicenseStatus statusValue = TzLicenseStatus.Demo;
            if (IsActive)
            {
                if (this.HasLicenseData)
                {
                    m_initProtectResult = this.GetProtectResult(versionMajor, versionMinor, checkExpired);
                    if (m_initProtectResult == TzLicenseProtectResult.MobilityLicense)
                    {
                        return TzLicenseStatus.Demo;
                    }
                    if (m_initProtectResult == TzLicenseProtectResult.OK && this.GetStatusValue("validinstallation") == "1")
                    {
                        statusValue = TzLicenseStatus.Normal;
                    }
                    else if (m_initProtectResult == TzLicenseProtectResult.OK)
                    {
                        m_initProtectResult = TzLicenseProtectResult.WrongInstallationCode;
                    }
                }
                else
                {
                    this.m_initProtectResult = TzLicenseProtectResult.NotLicensed;
                }

                if (m_initProtectResult == TzLicenseProtectResult.NotLicensed && this.GetStatusValue("emergencymode/active") == "1")
                {
                    // The till value is parsed as OLE Automation days with double.Parse, so a
                    // missing value throws. A till date of today still counts as valid.
                    if (DateTime.FromOADate(double.Parse(this.GetStatusValue("emergencymode/till"))).Date >= DateTime.Now.Date)
                    {
                        this.m_initProtectResult = TzLicenseProtectResult.OK;
                        statusValue = TzLicenseStatus.Emergency;
                    }
                    else
                    {
                        this.m_initProtectResult = TzLicenseProtectResult.EmergencyDateExpiered;
                        statusValue = TzLicenseStatus.Demo;
                    }
                }

            }

            return statusValue;

        }



        public TzLicenseProtectResult GetProtectResult(int versionMajor, int versionMinor)
        {
            return GetProtectResult(versionMajor, versionMinor, true);
        }
        
        /// <summary>
        /// Checks run in order and the first failure wins: inactive, stored failure, protect
        /// attributes, mobility role, validinstallation, user count, module licenses, then
        /// expiration. For example, QueryLicense("9000") returning 3 gives a user count of 5, so 6
        /// mobile client rows trigger MobilityUserRestrictionCount.
        /// </summary>
        public TzLicenseProtectResult GetProtectResult(int versionMajor, int versionMinor, bool checkExpired)
        {
            if (!IsActive)
            {
                return TzLicenseProtectResult.NotLicensed;
            }
            if (m_initProtectResult != TzLicenseProtectResult.OK)
            {
                return m_initProtectResult;
            }

            if (!m_fromXML)
            {
                if (CheckProtectValue(TzServerLicenseInstance.installationPath) != TzProtectionError.OK)
                {
                    return TzLicenseProtectResult.WrongInstallationNode;
                }
                else if (CheckProtectValue("/license/productgroups") != TzProtectionError.OK)
                {
                    return TzLicenseProtectResult.WrongProductGroupNode;
                }
                
            }

            if(GetLicenseRole() == TzLicenseRole.Mobility)
            {
                return TzLicenseProtectResult.MobilityLicense;
            }

            if (this.GetStatusValue("validinstallation") != "1")
            {
                return TzLicenseProtectResult.WrongInstallationCode;
            }

            if (this.GetUserCount(versionMajor, versionMinor) < this.GetMobileClientsList().Rows.Count)
            {
                return TzLicenseProtectResult.MobilityUserRestrictionCount;
            }

            // Unlicensed only when neither module 1000 nor 1900 has a matching version; a missing
            // node counts as 0.
            if (this.QueryLicense("1000", versionMajor, versionMinor) == 0 && this.QueryLicense("1900", versionMajor, versionMinor) == 0)
            {
                return TzLicenseProtectResult.NotLicensed;
            }
            
            if (checkExpired && this.IsExpired)
            {
                return TzLicenseProtectResult.LicenseExpired;
            }

            return TzLicenseProtectResult.OK;
        }



        /// <summary>
        /// Memoized by node path. A missing node, or a missing protect attribute (the resulting
        /// exception is caught), gives errorNode; otherwise the protect attribute must equal the
        /// value recomputed from the node's InnerText.
        /// </summary>
        private TzProtectionError CheckProtectValue(string nodePath)
        {
            return this.GetCachedNodeValue(nodePath, x => 
            {
                TzTypesSettings.Trace("TzServerLicenseInstance", "CheckProtectValue");
                if (x == null)
                {
                    return TzProtectionError.errorNode;
                }
                try
                {
                    string emergencyString = x.Attributes.GetNamedItem("protect").Value;
                    return this.CalculateProtectValue(x.InnerText) == emergencyString ? TzProtectionError.OK : TzProtectionError.errorCalculation;
                }
                catch
                {
                    return TzProtectionError.errorNode;
                }
            });            
        }

        /// <summary>
        /// The ASCII bytes of the input are hashed with MD5, so non-ASCII characters become '?'
        /// first. Key and IV are padded with NULs to 32 characters, matching the 256-bit key and
        /// block sizes. The 16-byte hash, padded by the cipher, encrypts to one 32-byte block,
        /// giving a 44-character Base64 string.
        /// </summary>
        private string CalculateProtectValue(string protectData)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "CalculateProtectValue");
            string key = "PLACEHOLDER_KEY";
            string iv = "PLACEHOLDER_IV";
            ASCIIEncoding asciiEncoding = new ASCIIEncoding();
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            byte[] data = null;
            using (MD5CryptoServiceProvider cryptoServiceProvider = new MD5CryptoServiceProvider())
            {
                data = asciiEncoding.GetBytes(protectData);
                data = cryptoServiceProvider.ComputeHash(data);
            }
            while (key.Length < 32)
            {
                key += "\0";
            }
            while (iv.Length < 32)
            {
                iv += "\0";
            }
            byte[] bytes1 = asciiEncoding.GetBytes(key);
            byte[] bytes2 = asciiEncoding.GetBytes(iv);
            rijndaelManaged.KeySize = 256;
            rijndaelManaged.BlockSize = 256;
            string base64String;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(bytes1, bytes2))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                        cryptoStream.Flush();
                        cryptoStream.FlushFinalBlock();
                    }
                    byte[] inArray = memoryStream.ToArray();
                    base64String = Convert.ToBase64String(inArray, 0, inArray.Length);
                }
            }
            return base64String;
        }


        /// <summary>
        /// Only records a message, choosing in order: the proxy's static exception, a missing
        /// proxy, then the proxy's last exception. If that last query itself fails, its result code
        /// goes into the message.
        /// </summary>
        public void ShowErrorMsg()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "ShowErrorMsg");
            this.m_lastErrorMessage = string.Empty;

            if (TzLicenseProxyManager.Exception != null)
            {
                this.m_lastErrorMessage = TzLicenseProxyManager.Exception.Message;
                return;
            }

            if (licManager == null)
            {
                this.m_lastErrorMessage = "License proxy manager not initialized";
                return;
            }

            int errorNumber = 0;
            int res = licManager.getLastException(ref this.m_lastErrorMessage, ref errorNumber);
            if (res != 0)
            {
                this.m_lastErrorMessage = string.Format("Can't get last exception. Result {0}. HelpCnx: {1}", res, errorNumber);
            }
        }

      

        /// <summary>
        /// Static IsDemo forces 0. XPath 1.0 converts both sides of &gt;= to numbers, and major and
        /// minor are tested separately: a version with major 11 and minor 0 does not match a
        /// request for 10.5, because 0 &gt;= 5 fails. Returns licensecount from the first match,
        /// memoized per path.
        /// </summary>
        public int QueryLicense(string code, int versionMajor, int versionMinor)
        {
            if (IsDemo)
            {
                return 0;
            }

            string path = "/license/productgroups/productgroup/products/product/modules/module[nr=\"" + code + "\"]/versions/version[@major>=\"" + versionMajor.ToString() + "\" and @minor>=\"" + versionMinor.ToString() + "\"]";
            return this.GetCachedNodeValue(path, x => x == null ? 0 : int.Parse(x.Attributes["licensecount"].Value));
        }

        public string QueryProtectCode()
        {
            if (IsDemo)
            {
                return string.Empty;
            }

            return this.GetXMLValue("/license/installation/protectioncode");
        }

        /// <summary>
        /// The argument is passed by ref, so any value the proxy writes back stays in this local
        /// copy.
        /// </summary>
        public int ImportXMLLicense(string licenseXML)
        {
            return LicenseImportData(ref licenseXML);
        }

        public int ImportEmergency(string emergencyCode)
        {
            return LicenseImportEmergencyCode(ref emergencyCode);
        }

        public string GetCurrentInstallationCode()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance", "GetCurrentInstallationCode");
            return this.GetStatusValue(TzServerLicenseInstance.installationCodePath);
        }

        /// <summary>
        /// Licensed count for the user module plus the fixed default: 3 licensed users give 5, and
        /// no matching module gives 2.
        /// </summary>
        public int GetUserCount(int versionMajor, int versionMinor)
        {
            return this.QueryLicense(TzUserAccountLicenseItem.UserLicenseCode, versionMajor, versionMinor) + TzUserAccountLicenseItem.DefaultUserCount;            
        }

        /// <summary>
        /// Clears every per-instance memo; Init and LoadXml call it before a new document is used.
        /// </summary>
        private void ResetXmlCacheValues()
        {
            this._statusCache = null;
            this._statusCacheWithExpiration = null;
            this._licenseTypeCache = null;
            this._dictCache.Clear();
        }

        public int AddMobilityDevice(string deviceName, string installCode)
        {
            return this.LicenseRegisterMobileAccess(ref deviceName, ref installCode);
        }

        public int RemoveMobilityDevice(string deviceName, string installCode)
        {
            return this.LicenseUnregisterMobileAccess(ref deviceName, ref installCode);
        }

        public TzLicenseRole GetLicenseRole()
        {
            if (this.GetStatusValue("mobileclient") == "1")
            {
                return TzLicenseRole.Mobility;
            } 
            return TzLicenseRole.Normal;
        }

        /// <summary>
        /// Reads the document directly each time. For each child of mobileclients, the first
        /// child's text becomes computername and the last child's text becomes installationcode; a
        /// child lacking either is skipped. A child with a single element child puts that element's
        /// text in both columns.
        /// </summary>
        public DataTable GetMobileClientsList()
        {
            DataTable mobileClientsList = new DataTable("MobileClients");
            mobileClientsList.Columns.Add("computername", typeof(string));
            mobileClientsList.Columns.Add("installationcode", typeof(string));


            XmlNode mobileClientNode = this.m_licenseXML.SelectSingleNode(TzServerLicenseInstance.mobileLicensePath);
            if (mobileClientNode != null && mobileClientNode.HasChildNodes)
            {
                foreach (XmlNode childNode in mobileClientNode.ChildNodes)
                {
                    DataRow row = mobileClientsList.NewRow();
                    if (childNode.FirstChild != null && childNode.FirstChild.FirstChild != null && childNode.LastChild != null && childNode.LastChild.FirstChild != null)
                    {
                        row["computername"] = childNode.FirstChild.FirstChild.Value;
                        row["installationcode"] = childNode.LastChild.FirstChild.Value;
                        mobileClientsList.Rows.Add(row);
                    }
                }
            }
            return mobileClientsList;
        }
        
        /// <summary>
        /// Clears only the static caches; documents and memos already loaded by instances stay as
        /// they are.
        /// </summary>
        public static void ResetCache()
        {
            TzTypesSettings.Trace("TzServerLicenseInstance.ResetCache", "before lock");
            lock (sync)
            {
                LicenseFilesCache.Clear();
                LicenseCodesCache.Clear();
            }
            TzTypesSettings.Trace("TzServerLicenseInstance.ResetCache", "after lock");
        }

        /// <summary>
        /// Returns null when the path is not cached; entries appear only after an Init that loaded
        /// the document through the proxy.
        /// </summary>
        public static string GetLicenseCodeByPath(string filePath)
        {
            TzTypesSettings.Trace("TzServerLicenseInstance.GetLicenseCodeByPath", "before lock", filePath);
            lock (sync)
            {
                if (LicenseCodesCache.ContainsKey(filePath))
                {
                    return LicenseCodesCache[filePath];
                }
            }
            TzTypesSettings.Trace("TzServerLicenseInstance.GetLicenseCodeByPath", "after lock", filePath);

            return null;
        }

        
    }
}
