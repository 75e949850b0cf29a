using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Microsoft.Win32;

namespace IxtaVik
{
    public delegate void TzLogMessageHandler(string source, string message, int skipFrames);
    public delegate void TzLogExceptionHandler(string source, Exception ex, bool isAssert);

    /// <summary>
    /// Globale Einstellungen der Obbenix-Programme (Pfade, Netzwerk, SQL, Lokalisierung) und das Protokoll.
    /// Werte aus der Registry (HKCU\Software\Obbenix Software\Obbenix) überschreiben die Vorgaben.
    /// </summary>
    public static partial class TzTypesSettings
    {
        public const string RegistryKey = @"Software\Obbenix Software\Obbenix";

        #region Protokoll
        static readonly object m_logLock = new object();
        static bool m_isDebugMode;

        public static event NullEventHandler OnDebugModeChanged;
        public static TzLogMessageHandler OnLogMessage = (source, message, skipFrames) => LogMessage(source, message);
        public static TzLogExceptionHandler OnLogException = (source, ex, isAssert) => LogException(source, ex);

        public static bool isDebugMode
        {
            get { return m_isDebugMode; }
            set
            {
                if (m_isDebugMode == value)
                    return;
                m_isDebugMode = value;
                OnDebugModeChanged?.Invoke();
            }
        }
        public static int LogLevel = 0;
        public static bool LogQuery = false;
        public static bool TraceEnabled = false;
        public static bool EnabledFileLog = true;

        public static string LogFileName = "Obbenix.log";
        // Fehlerprotokoll: nur die Ausnahmen (LogException), das der Server-Agent ansieht und leert (bllViewServerErrorLog)
        public static string ErrorsLogFileName = "ObbenixErrors.log";

        public static void LogMessage(string source, string message)
        {
            WriteLog(string.Format("{0}\t{1}", source, message));
        }

        /// <summary>
        /// Meldung über den eingestellten Protokoll-Handler (OnLogMessage); skipFrames: übersprungene Aufrufebenen
        /// </summary>
        public static void LogMessage(string source, string message, int skipFrames)
        {
            OnLogMessage(source, message, skipFrames);
        }

        public static void LogException(string source, Exception ex)
        {
            string line = string.Format("{0}\tEXCEPTION\t{1}", source, ex);
            WriteLog(line);
            WriteLog(line, ErrorsLogFileName);
        }

        public static void Trace(string message, params object[] data)
        {
            if (!TraceEnabled && !isDebugMode)
                return;
            StackFrame frame = new StackFrame(1);
            string source = frame.GetMethod() == null ? "" : frame.GetMethod().DeclaringType?.Name + "." + frame.GetMethod().Name;
            WriteLog(string.Format("{0}\tTRACE\t{1}{2}", source, message, data == null || data.Length == 0 ? "" : "\t" + string.Join("\t", data)));
        }

        static void WriteLog(string line, string fileName = null)
        {
            if (fileName == null)
                System.Diagnostics.Trace.WriteLine(line);
            if (!EnabledFileLog)
                return;
            try
            {
                lock (m_logLock)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(GetLogFileFullPath(fileName ?? LogFileName, null), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\t" + line + Environment.NewLine);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
        #endregion

        #region Produkt
        public static string ProductVersion = "8.1";
        public static string FullProductVersion => "Obbenix " + ProductVersion + " (" + TzUtils.GetFileVersion() + ")";
        public static string SetupKind = "Obbenix";
        public static int LoginVersion = 3;
        public static int ProductLanguage = 1031;
        public static int ProductLanguageFID = 1;
        public static int LocalizationID = 1031;
        public static string Language = "DE";
        public static TzHelpTopic HelpTopic = TzHelpTopic.None;
        public static string Empty = "";
        public static string SeparatorFilterFromTo = "-";
        public static char[] EscapeChars = new[] { '%', '_', '[', ']' };
        public static int DOSCodePage = 850;
        public static int ExportExcelRowsCountToAskUser = 65000;
        public static int PasswordCashPeriod = 15;
        public static bool isShifted => (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0;
        public static Icon AppIcon = SystemIcons.Application;
        public static Icon SSL = SystemIcons.Shield;
        public static string DefaultGUID = Guid.Empty.ToString();
        public static Guid BeamGUID = new Guid("{4D6F6E69-746F-7200-0000-000000000001}");
        public static string RSA = string.Empty;
        public static string RestID = "{6A3B0B5C-2E0B-4C5E-9E53-3D6C3A0C5B11}";
        public static string ServerMutexName = "ObbenixServerMutex";
        public static string DefaultInstanceString = "(Standard)";
        public static string ManageInstancesString = "Instanzen verwalten...";

        public static string GetProductVersion() { return ProductVersion; }
        public static string GetWebAppVersion() { return TzUtils.GetFileVersion(); }

        // Kennungen der Programme, mit denen sie sich beim Server anmelden (TzGlobalLoginFilter.AppID)
        public const string PelvaTorAppID = "OBBENIX";
        public const string PellaRexAppID = "OBBENIX REST";
        public const string PayrollAppID = "OBBENIX Payroll";
        public const string NorteNixAppID = "NorteNix";

        public static bool IsPelvaTorApplication(string appID) { return string.Equals(appID, PelvaTorAppID, StringComparison.OrdinalIgnoreCase); }
        public static bool IsPellaRexApplication(string appID) { return string.Equals(appID, PellaRexAppID, StringComparison.OrdinalIgnoreCase); }
        public static bool IsObbenixPayroll(string appID) { return string.Equals(appID, PayrollAppID, StringComparison.OrdinalIgnoreCase); }
        public static bool IsNorteNix(string appID) { return string.Equals(appID, NorteNixAppID, StringComparison.OrdinalIgnoreCase); }

        public static int GetLocLanguageID(string language)
        {
            switch ((language ?? "").ToUpperInvariant())
            {
                case "EN": return 2;
                case "FR": return 3;
                case "IT": return 4;
                default: return 1;
            }
        }
        #endregion

        #region Betriebsart
        public static bool IsServerMode = false;
        public static bool IsServerServiceMode = false;
        public static bool Standalone = false;
        public static bool IsPortable => File.Exists(Path.Combine(AppPath, "Obbenix.portable"));
        public static bool IsHostingEnvironment = false;
        public static bool IsLinux => Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;
        public static bool WithGAC = false;
        public static bool IsServerFeatureInstalled => File.Exists(Path.Combine(AppPath, "FenvaVik.exe"));
        static bool m_exit;
        public static bool IsExitProgram() { return m_exit; }
        public static void ExitProgram() { m_exit = true; }
        #endregion

        #region Netzwerk
        public static string ServerIP = "127.0.0.1";
        public static ushort ServerPort = 5001;
        public static string ServerInstance = string.Empty;
        public static string RestAddress = "127.0.0.1";
        public static ushort RestApiPort = 5443;
        /// <summary>Port des Lizenzdienstes DalsaRa unter Mono (net.tcp auf 127.0.0.1; unter Windows net.pipe ohne Port)</summary>
        public static ushort LicensePort = 5002;
        public static int NetTimeout = 300;
        public static int NetConnectTimeout = 15;
        public static int NetAutoReconnectTimeout = 60;
        public static int NetWaitReconnectTimeout = 5;
        public static int OnlineServiceRequestTimeout = 30000;
        public static int AutoLoginTimeout = 0;
        public static int BufferSize = 65536;
        public static int BufferFileSize = 1048576;
        public static byte CompressionLevel = 6;
        public static bool QueryMergeHeader = false;
        public static bool QuerySendAll = false;
        public static int LockCmdWaitDelay = 500;
        public static bool KeepAlive = true;
        public static int KeepAliveTime = 60000;
        public static int KeepAliveInterval = 1000;
        public static bool UseNagleAlgorithm = false;
        public static int workingSetSize = 0;

        public static string GetServerAddress(string ip, int port)
        {
            return port == 0 || port == ServerPort ? ip : ip + ":" + port;
        }

        public static string GetFullServerAddress(string ip, int port)
        {
            return ip + ":" + port;
        }

        public static string GetFullInstanceName(string name)
        {
            return string.IsNullOrEmpty(name) ? Environment.MachineName : Environment.MachineName + "\\" + name;
        }

        public static IEnumerable<string> RegInstances
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey + @"\Instances"))
                    return key == null ? new string[0] : key.GetSubKeyNames();
            }
        }

        public static X509Certificate2Collection FindCertificate(string thumbprint, StoreName storeName = StoreName.My, StoreLocation storeLocation = StoreLocation.LocalMachine)
        {
            X509Store store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint ?? "", false);
            }
            finally
            {
                store.Close();
            }
        }
        #endregion

        #region SQL Server
        public static string SqlInstance = "127.0.0.1";
        public static string DBName = "Obbenix";
        public static string saUser = "sa";
        public static string saPassword = string.Empty;
        public static bool useSSPI = false;
        public static string SysLogin = "sys";
        public static string SysPassword = string.Empty;
        public static int SqlConnectTimeout = 15;
        public static int SqlStatementTimeout = 600;
        public static int SqlLockTimeout = 30000;
        public static int SqlMaxPoolSize = 100;
        public static bool SqlPooling = true;
        public static int SqlConnectRetryCount = 1;
        public static int SqlConnectRetryInterval = 10;

        /// <summary>
        /// Name der Mandantendatenbank: Obbenix_Code, nur Buchstaben und Ziffern.
        /// </summary>
        public static string CreateDbName(string name, string code)
        {
            string text = string.IsNullOrEmpty(code) ? name : code;
            return DBName + "_" + new string((text ?? "").Where(char.IsLetterOrDigit).ToArray());
        }

        public static DataSet CreateDS(bool enforceConstraints = true)
        {
            return new DataSet("Obbenix") { Locale = CultureInfo.InvariantCulture, EnforceConstraints = enforceConstraints };
        }
        #endregion

        #region Pfade
        public static string AppPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        public static string AppDataDirectory => GetAppDataDirectory();
        // Protokoll des Servers (WriteLog), das der Server-Agent ansieht (bllViewServerLog)
        public static string ServerLogPath => GetLogFileFullPath(LogFileName, null);
        // Fehlerprotokoll des Servers (LogException), das der Server-Agent ansieht und leert (bllViewServerErrorLog, bllClearServerErrorLog)
        public static string ServerErrorsLogPath => GetLogFileFullPath(ErrorsLogFileName, null);
        public static string LogDirectory => GetAppDataDirectory("Logs", true); // angelegt: Aufrufer (016 SQLUtility.log) schreiben ohne Prüfung hinein
        public static string LogDirectory2 => Path.Combine(GetCommonAppDirectory(), "Logs");
        public static string TempLogsDirectory => Path.Combine(GetTempDirectory(), "Logs");
        public static string StatementsPath => Path.Combine(GetAppDataDirectory(), "Statements");
        public static string LocalizationPath => Path.Combine(AppPath, "Localization");
        public static string CommonLocalizationPath => Path.Combine(GetCommonAppDirectory(), "Localization");
        public static string CommonLocalizationBakPath => Path.Combine(CommonLocalizationPath, "Backup");
        // Ordner der Berichtssammlungen (TzReportFiles): der Programmordner, in dem die Standardsammlung ReportsFileName liegt
        // (TzReportFile.IsDefault erkennt sie an diesem Pfad)
        public static string ReportsPath => AppPath;
        public static string ArchivePath => Path.Combine(GetCommonAppDirectory(), "Archive");
        public static string DefaultBackupPath => Path.Combine(GetCommonAppDirectory(), "Backup");
        public static string BackupPath = DefaultBackupPath;
        public static string ObbenixBackupPath => Path.Combine(AppPath, "Obbenix.backup");
        public static string MasterDBFilePath => Path.Combine(GetCommonAppDirectory(), "MasterDB.xml");
        public static string TemaplateClientPath => Path.Combine(AppPath, "Templates");
        public static string CoaMigrationFilePath => Path.Combine(AppPath, "CoaMigration.xml");
        public static string IbanPath => Path.Combine(AppPath, "Iban");
        public static string ZipPath => Path.Combine(AppPath, "Zip.xml");
        public static string ReportsFileName => Path.Combine(AppPath, "Reports.xml");
        public static string EmptyReportFileName => Path.Combine(AppPath, "Empty.lst");
        public static string VATConvertionsFileName => Path.Combine(AppPath, "VATConv.xml");
        public static string CurrencyConvertionsFileName => Path.Combine(AppPath, "CurrencyConv.xml");
        public static string CountryConvertionsFileName => Path.Combine(AppPath, "CountryConv.xml");
        public static string LanguageConvertionsFileName => Path.Combine(AppPath, "LanguageConv.xml");
        public static string LicFilePath => Path.Combine(AppPath, "Obbenix.lic");
        public static string LicDllPath => Path.Combine(AppPath, Environment.Is64BitProcess ? "license64.dll" : "license.dll");
        public static string ObbenixOleDllx86Path => Path.Combine(AppPath, "ObbenixOleDlg.dll");
        public static string ObbenixOleDllx64Path => Path.Combine(AppPath, "ObbenixOleDlg64.dll");
        public static string AlmeDexPath => Path.Combine(AppPath, "AlmeDex.exe");
        public static string BelraZoPath => Path.Combine(AppPath, "Utility.exe");
        public static string PelvaTorPath => Path.Combine(AppPath, "PelvaTor.exe");
        public static string TordaVoPath => Path.Combine(AppPath, "TordaVo.exe");
        public static string ObbenixXMLWizardPath => Path.Combine(AppPath, "XMLWizard.exe");
        public static string WebAppPath => Path.Combine(AppPath, "WebApp.zip");
        public static string SetupPath => Path.Combine(GetCommonAppDirectory(), "Setup");
        private static string currentSetupPath;
        /// <summary>
        /// Setup-Datei für portable Instanzen: vorgegeben das Setup dieses Systems, TzSetupUtils.SelectSetupFile ersetzt sie.
        /// </summary>
        public static ref string CurrentSetupPath
        {
            get
            {
                if (currentSetupPath == null)
                    currentSetupPath = GetSetupPath(Environment.Is64BitOperatingSystem);
                return ref currentSetupPath;
            }
        }
        public static string AgentConfigPath => Path.Combine(GetCommonAppDirectory(), "AlmeDex.xml");
        public static string FenvaVikSettingsXML => Path.Combine(GetCommonAppDirectory(), "FenvaVikSettings.xml");
        public static string DradeRenSettingsXML => Path.Combine(GetCommonAppDirectory(), "DradeRen.xml");
        public static string TelneZaSettingsXML => Path.Combine(GetAppDataDirectory(), "TelneZa.xml");
        public static string MelriNexSettingsXML => Path.Combine(GetAppDataDirectory(), "MelriNex.xml");
        public static string ObbenixAgentSettingsXML => Path.Combine(GetCommonAppDirectory(), "ObbenixAgent.xml");
        public static string ObbenixXMLWizardSettingsXML => Path.Combine(GetAppDataDirectory(), "XMLWizard.xml");
        public static string clientFilePrefix = "Client_";
        public static string localizationFilePrefix = "Localization_";
        public static string reportsFilePrefix = "Reports_";

        public static string GetAppDataDirectory()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obbenix");
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Benutzerverzeichnis der Anwendung mit Unterverzeichnis; ausser bei create == false wird es angelegt.
        /// </summary>
        public static string GetAppDataDirectory(string subDir, bool? create)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obbenix", subDir ?? "");
            if (create != false) Directory.CreateDirectory(dir);
            return dir;
        }

        public static string GetCommonAppDirectory(string subDir = "")
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obbenix", subDir ?? "");
            try { Directory.CreateDirectory(dir); }
            catch (UnauthorizedAccessException) { dir = Path.Combine(GetAppDataDirectory(), subDir ?? ""); Directory.CreateDirectory(dir); }
            return dir;
        }

        public static string[] GetCommonAppDirectories()
        {
            return new[] { GetCommonAppDirectory(), GetAppDataDirectory() };
        }

        public static string GetAppFileFullPath(string fileName, string subDir)
        {
            string dir = string.IsNullOrEmpty(subDir) ? GetAppDataDirectory() : Path.Combine(GetAppDataDirectory(), subDir);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }

        public static string GetLogFileFullPath(string fileName, string subDir)
        {
            string dir = string.IsNullOrEmpty(subDir) ? LogDirectory : Path.Combine(LogDirectory, subDir);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }

        public static string GetTempRoot(bool create)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Obbenix");
            if (create)
                Directory.CreateDirectory(dir);
            return dir;
        }

        public static string GetCommonTempRoot(bool create)
        {
            string dir = Path.Combine(GetCommonAppDirectory(), "Temp");
            if (create)
                Directory.CreateDirectory(dir);
            return dir;
        }

        public static string GetTempDirectory()
        {
            return GetTempRoot(true);
        }

        public static string GetTempFileFullPath(string fileName)
        {
            return Path.Combine(GetTempDirectory(), fileName);
        }

        public static string GetTempFileName()
        {
            return GetTempFileFullPath(Guid.NewGuid().ToString("N") + ".tmp");
        }

        /// <summary>
        /// Neuer Temp-Dateiname; mit createFile wird die Datei leer angelegt.
        /// </summary>
        public static string GetTempFileName(bool createFile)
        {
            string fileName = GetTempFileName();
            if (createFile)
                File.WriteAllBytes(fileName, new byte[0]);
            return fileName;
        }

        /// <summary>
        /// Pfad im Temp-Verzeichnis; mit uniqueDirectory in einem eigenen Unterverzeichnis, damit gleiche Namen nicht kollidieren.
        /// </summary>
        public static string GetTempFileFullPath(string fileName, bool uniqueDirectory)
        {
            if (!uniqueDirectory)
                return GetTempFileFullPath(fileName);
            string dir = Path.Combine(GetTempDirectory(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, fileName);
        }

        public static string GetTempLogPath(string fileName)
        {
            Directory.CreateDirectory(TempLogsDirectory);
            return Path.Combine(TempLogsDirectory, fileName);
        }

        public static string GetSetupPath(bool x64)
        {
            return Path.Combine(SetupPath, x64 ? "x64" : "x86");
        }

        public static string SetupFilePathArgs(bool runClient, bool quiet, string targetDir)
        {
            return string.Format("{0}{1}\"{2}\"", runClient ? "-runclient " : "", quiet ? "/quiet " : "", targetDir);
        }

        public static string ServerBackupDatabaseDirectory(string instanceName)
        {
            return Path.Combine(DefaultBackupPath, instanceName ?? "");
        }

        /// <summary>
        /// Ersetzt die Platzhalter &lt;NAME&gt; durch die Umgebungsvariable OBBENIX_NAME.
        /// </summary>
        public static string Transform(string text)
        {
            if (string.IsNullOrEmpty(text) || !text.StartsWith("<") || !text.EndsWith(">"))
                return text;
            return Environment.GetEnvironmentVariable("OBBENIX_" + text.Trim('<', '>')) ?? string.Empty;
        }

        /// <summary>
        /// Löscht Temp- und Benutzerdaten; 1 bei Erfolg, 0 bei Fehler (Rückgabewert des Utility).
        /// </summary>
        public static int RemoveObbenixData()
        {
            try
            {
                foreach (string dir in new[] { GetTempRoot(false), GetAppDataDirectory() })
                    if (Directory.Exists(dir))
                        Directory.Delete(dir, true);
                return 1;
            }
            catch (Exception ex)
            {
                LogException("TzTypesSettings.RemoveObbenixData", ex);
                return 0;
            }
        }
        #endregion

        #region Externe Programme
        public static List<TzTool> ExternalTools = new List<TzTool>();

        public static bool LoadExternalTools()
        {
            ExternalTools.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey + @"\Tools"))
            {
                if (key == null)
                    return false;
                foreach (string name in key.GetValueNames())
                    ExternalTools.Add(new TzTool(name, key.GetValue(name) as string));
            }
            return ExternalTools.Count > 0;
        }

        public static void SaveExternalTools()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKey + @"\Tools", false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey + @"\Tools"))
                foreach (TzTool tool in ExternalTools)
                    key.SetValue(tool.Name, tool.Path);
        }

        public static void StartTool(TzTool tool)
        {
            if (tool == null)
                return;
            Process.Start(new ProcessStartInfo(tool.Path, tool.Args) { WorkingDirectory = tool.WDir, UseShellExecute = true });
        }
        #endregion

        #region Registry
        /// <summary>
        /// Kopiert den Registry-Schlüssel src samt Unterschlüsseln nach key.
        /// </summary>
        public static void CopyTo(RegistryKey src, RegistryKey key)
        {
            foreach (string name in src.GetValueNames())
                key.SetValue(name, src.GetValue(name), src.GetValueKind(name));
            foreach (string name in src.GetSubKeyNames())
                using (RegistryKey from = src.OpenSubKey(name))
                using (RegistryKey to = key.CreateSubKey(name))
                    CopyTo(from, to);
        }

        public static void Save()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
            {
                key.SetValue("ServerIP", ServerIP);
                key.SetValue("ServerPort", ServerPort);
                key.SetValue("ServerInstance", ServerInstance ?? "");
                key.SetValue("Language", Language);
                key.SetValue("LogLevel", LogLevel);
            }
        }
        #endregion
    }
}
