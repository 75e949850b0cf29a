using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace IxtaVik
{
    /// <summary>
    /// Lizenzposition, wie der Client sie sieht: lizenziert oder nicht.
    /// </summary>
    public interface ITzLicenseItem
    {
        bool Licensed { get; }
    }

    /// <summary>
    /// Lizenzposition auf dem Server: mit Beschränkung der Anzahl Datensätze.
    /// </summary>
    public interface ITzServerLicenseItem
    {
        Enum Type { get; }
        bool Licensed { get; }
        int RestrictionCount { get; }
        bool IsRestrictionLicense { get; }
        bool CheckOnInsertUpdate { get; }
    }

    /// <summary>
    /// Lizenzfehler einer Lizenzinstanz.
    /// </summary>
    public class TzErrorManager : IErrorManager
    {
        public TzCommandError Error { get; set; } = TzCommandError.NONE;
        public List<TzErrorItemAttribute> ErrorItems { get; } = new List<TzErrorItemAttribute>();
        public List<TzErrorItem> Items { get; } = new List<TzErrorItem>();

        public void Clear()
        {
            Error = TzCommandError.NONE;
            ErrorItems.Clear();
            Items.Clear();
        }

        public void AddError(TzErrorItemAttribute item)
        {
            ErrorItems.Add(item);
        }

        public void AddErrorItem(TzErrorItem errorItem)
        {
            Items.Add(errorItem);
        }

        public DataTable GetDataTable(string tableName)
        {
            DataTable dt = new DataTable(tableName);
            dt.Columns.Add("error", typeof(int));
            dt.Columns.Add("text", typeof(string));
            dt.Rows.Add((int)Error, string.Empty);
            foreach (TzErrorItemAttribute item in ErrorItems)
                dt.Rows.Add((int)item.Error, item.ToString());
            return dt;
        }

        public void SetDataTable(DataTable dt)
        {
            Clear();
            if (dt == null || dt.Rows.Count == 0)
                return;
            Error = (TzCommandError)Convert.ToInt32(dt.Rows[0]["error"]);
            for (int i = 1; i < dt.Rows.Count; i++)
                ErrorItems.Add(new TzErrorItemAttribute((TzCommandError)Convert.ToInt32(dt.Rows[i]["error"])));
        }
    }

    /// <summary>
    /// Liest die Lizenz über die native Lizenzbibliothek (license.dll, DalsaRa). Fehlt sie, bleibt die Instanz
    /// im Demo-Modus: keine Lizenzposition ist lizenziert.
    /// </summary>
    public static class TzLicenseServer
    {
        /// <summary>Hauptversion des Produkts, gegen die die Lizenz geprüft wird.</summary>
        public static int ApplicationVersionMajor => new Version(TzTypesSettings.ProductVersion).Major;

        /// <summary>
        /// Lizenzdatei: ohne Angabe die Hauptlizenz, ein Name ohne Pfad die Gruppenlizenz im Lizenzverzeichnis.
        /// </summary>
        public static string GetLicenseFilePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return TzTypesSettings.LicFilePath;
            return Path.IsPathRooted(path) ? path : TzLicenseManager.GetFileNameByGroup(Path.GetFileNameWithoutExtension(path));
        }

        /// <summary>
        /// Text der Hauptlizenzdatei (ein mobiler Benutzer nimmt sie bei der Anmeldung mit); leer ohne Datei.
        /// </summary>
        public static string GetLicenseFile()
        {
            string path = GetLicenseFilePath(null);
            return !string.IsNullOrEmpty(path) && File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// Sitzungskennwort des Servers beim Lizenzdienst (openSession); es steht in keiner Quelle, die native Bibliothek
        /// prüft es: leer, ohne Lizenzdienst wird die Sitzung ohnehin verweigert.
        /// </summary>
        public static string ApplicationSecurityPassword => string.Empty;

        static TzServerLicenseInstance s_licenseInstance;

        /// <summary>
        /// Hauptlizenz des Servers über den Lizenzdienst (mobile Geräte, 009 TzNetClient.MobileUsers.cs), beim ersten Zugriff
        /// geöffnet; wird die Sitzung verweigert, bleibt sie ohne Lizenzdaten (Demo).
        /// </summary>
        public static TzServerLicenseInstance LicenseInstance
        {
            get
            {
                lock (typeof(TzLicenseServer))
                {
                    if (s_licenseInstance == null)
                    {
                        s_licenseInstance = new TzServerLicenseInstance(null);
                        s_licenseInstance.Init(ApplicationSecurityPassword);
                    }
                    return s_licenseInstance;
                }
            }
        }

        public static void InitLicense(TzLicenseInstance instance, string licenseFilePath)
        {
            instance.Status = TzLicenseStatus.Demo;
            if (TzUtils.LoadLibrary(TzTypesSettings.LicDllPath) == IntPtr.Zero)
            {
                instance.ErrorManager.Error = TzCommandError.LICENSE_NO_LICENSE;
                TzTypesSettings.LogMessage("TzLicenseServer.InitLicense", "license library missing: " + TzTypesSettings.LicDllPath);
                return;
            }
            // Die Lizenzdaten liefert der Lizenzdienst (DalsaRa); ohne ihn bleibt es beim Demo-Modus.
            instance.ErrorManager.Error = TzCommandError.LICENSE_STARTED_IN_DEMO_MODE;
        }

        #region Prüfung vor dem Update (022 TzTempDownloadingAction)

        static TzLicenseInstance s_evaluated;
        static bool s_isEvaluated;

        /// <summary>Status der mit EvaluateLicense gelesenen Lizenz; Empty, solange keine gelesen ist, ohne Lizenzbibliothek Demo</summary>
        public static TzLicenseStatus Status
        {
            get { return !s_isEvaluated ? TzLicenseStatus.Empty : s_evaluated == null ? TzLicenseStatus.Demo : s_evaluated.Status; }
        }

        public static void Reset()
        {
            s_evaluated = null;
            s_isEvaluated = false;
        }

        /// <summary>
        /// Liest die Lizenz (null: die Hauptlizenz). Ohne Lizenzbibliothek bleibt es beim Demo-Modus.
        /// </summary>
        public static void EvaluateLicense(string licenseFilePath)
        {
            s_isEvaluated = true;
            if (TzUtils.LoadLibrary(TzTypesSettings.LicDllPath) == IntPtr.Zero)
                return;
            TzLicenseInstance instance = new TzLicenseInstance(licenseFilePath ?? string.Empty);
            InitLicense(instance, licenseFilePath);
            s_evaluated = instance;
        }

        /// <summary>
        /// Deckt die gelesene Lizenz die Version (minorVersion -1: jede)? Eine Demo-Lizenz deckt keine.
        /// </summary>
        public static bool CheckVersion(int minorVersion, int majorVersion)
        {
            return s_evaluated != null && s_evaluated.Status != TzLicenseStatus.Demo;
        }

        #endregion
    }

    /// <summary>Firmenlizenzen des Servers (TzLicenseManager.GetCompanyLicenses).</summary>
    public class LicenseCompanyCollection : List<TzLicenseInstance>
    {
    }

    /// <summary>
    /// Lizenzinstanzen des Servers: die Hauptlizenz und die Gruppenlizenzen je Login.
    /// </summary>
    public static class TzLicenseManager
    {
        static readonly object m_sync = new object();
        static TzLicenseInstance m_licenseInstance;
        static readonly Dictionary<string, string> m_userLicenses = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TzLicenseInstance> m_groupInstances = new Dictionary<string, TzLicenseInstance>(StringComparer.OrdinalIgnoreCase);

        public static TzLicenseInstance LicenseInstance
        {
            get
            {
                lock (m_sync)
                    return m_licenseInstance ?? (m_licenseInstance = new TzLicenseInstance(string.Empty));
            }
        }

        /// <summary>
        /// Lizenzinstanz eines Logins (Gruppenlizenz oder Hauptlizenz).
        /// </summary>
        public static TzLicenseInstance GetInstance(string login)
        {
            lock (m_sync)
            {
                string group;
                if (login == null || !m_userLicenses.TryGetValue(login, out group))
                    return LicenseInstance;
                return GetGroupInstance(group);
            }
        }

        static TzLicenseInstance GetGroupInstance(string group)
        {
            lock (m_sync)
            {
                TzLicenseInstance instance;
                if (!m_groupInstances.TryGetValue(group, out instance))
                    m_groupInstances[group] = instance = new TzLicenseInstance(GetFileNameByGroup(group));
                return instance;
            }
        }

        /// <summary>
        /// Firmenlizenzen (Gruppenlizenzen im Lizenzverzeichnis); mit Namen nur diese.
        /// </summary>
        public static LicenseCompanyCollection GetCompanyLicenses(string licenseName)
        {
            LicenseCompanyCollection licenses = new LicenseCompanyCollection();
            foreach (string file in Directory.GetFiles(TzTypesSettings.GetCommonAppDirectory("Licenses"), "*.lic"))
            {
                string group = Path.GetFileNameWithoutExtension(file).ToLower();
                if (string.IsNullOrEmpty(licenseName) || string.Equals(group, licenseName.Trim(), StringComparison.OrdinalIgnoreCase))
                    licenses.Add(GetGroupInstance(group));
            }
            return licenses;
        }

        public static Indexer LicenseInstances { get; } = new Indexer();

        public class Indexer
        {
            public TzLicenseInstance this[string login] => GetInstance(login);
        }

        public static void RegisterUserLicense(string login, string licenseName)
        {
            lock (m_sync)
            {
                if (string.IsNullOrWhiteSpace(licenseName))
                    m_userLicenses.Remove(login);
                else
                    m_userLicenses[login] = licenseName.Trim().ToLower();
            }
        }

        public static string GetFileNameByGroup(string groupName)
        {
            return Path.Combine(TzTypesSettings.GetCommonAppDirectory("Licenses"), groupName + ".lic");
        }

        public static bool IsLicensed(Enum itemType, string login = null)
        {
            return GetInstance(login).IsLicensed(itemType);
        }

        public static TzCommandError CheckLicense(string login, Enum itemType)
        {
            return IsLicensed(itemType, login) ? TzCommandError.OK : TzCommandError.LICENSE_NO_LICENSE;
        }

        public static TzCommandError CheckLicense(Enum itemType, string login)
        {
            return CheckLicense(login, itemType);
        }
    }
}
