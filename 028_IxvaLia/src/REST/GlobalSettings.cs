/*
 * Holds process-wide settings shared by the startup code, the pipe listener and the host loop.
 * Defaults come from TzTypesSettings in the static constructor, and file paths are derived under
 * the app data directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using IxtaVik;

namespace IxvaLia
{
    internal static class GlobalSettings
    {        
        static GlobalSettings()
        {
            _port = TzTypesSettings.RestApiPort;
            _useClientSSL = true;
            Address = TzTypesSettings.RestAddress;
            ServerIP = "localhost";
            ServerPort = TzTypesSettings.ServerPort;
            Port = TzTypesSettings.RestApiPort;
            HTTPS = true;
            HostWebApp = false;
            // The current process ID in the pipe name gives each running server its own pipe.
            PIPE = "ObbenixPipe" + Process.GetCurrentProcess().Id.ToString();
            UseSSL = false;
        }

        /// <summary>
        /// 86,400,000 ms is 24 hours.
        /// </summary>
        public static int TokenExpirationMilliSeconds { get { return 86400000; } }

        /// <summary>
        /// Stored in TzTypesSettings rather than here, so both classes see the same value.
        /// </summary>
        public static string ServerInstance
        {
            get { return TzTypesSettings.ServerInstance; }
            set { TzTypesSettings.ServerInstance = value; }
        }

        static int _port;
        public static string PIPE { get; set; }
        public static string CertThumbprint { get; set; }
        public static bool HTTPS { get; set; }
        public static bool UseSSL { get; set; }
        public static bool HostWebApp { get; set; }
        public static string ServerIP { get; set; }
        public static int ServerPort { get; set; }

        public static int Port
        {
            get { return _port; }
            // Out-of-range values fall back to RestApiPort, so 0, -1 and 65536 all become the
            // default.
            set { _port = value <= 0 || value > 65535 ? TzTypesSettings.RestApiPort : value; }
        }
        public static string Address { get; set; }

        public static string ServerAddress
        {
            // E.g. "localhost:5000" for the default ServerIP and a ServerPort of 5000.
            get { return string.Format("{0}:{1}", ServerIP, ServerPort); }
        }

        public static string WebAppRoot
        {
            get { return Path.Combine(TzTypesSettings.GetAppDataDirectory(), "WebApp"); }
        }

        public static string WebAppZip { get { return TzTypesSettings.WebAppPath; } }
        /// <summary>
        /// The settings folder sits inside WebAppRoot, which is why the startup cleanup has to skip
        /// it.
        /// </summary>
        public static string SettingsFolder { get { return Path.Combine(WebAppRoot, "Settings"); } }
        public static string ContactFile { get { return Path.Combine(SettingsFolder, "Contact.json"); } }
        public static string LogoFilePath { get { return Path.Combine(SettingsFolder, LogoFileName); } }
        public static string LogoFileName { get { return "companyLogoBig.png"; } }
        public static string IxvaLiaDocPath { get { return Path.Combine(TzTypesSettings.AppPath, "IxvaLiaDoc.xml"); } }

        private static bool _useClientSSL;
        /// <summary>
        /// Returns true only when the Certificates folder under app data holds a file named
        /// userName.pfx. Any exception turns the check off for the rest of the process, so later
        /// calls return false without touching the disk.
        /// </summary>
        public static bool UseClientSSL(string userName)
        {
            try
            {
                if (!_useClientSSL)
                    return false;

                var dir = Path.Combine(TzTypesSettings.GetAppDataDirectory(), "Certificates");
                if (!Directory.Exists(dir))
                    return false;

                return Directory.GetFiles(dir, userName + ".pfx", SearchOption.TopDirectoryOnly).Length > 0;
            }
            catch(Exception exc)
            {
                _useClientSSL = false;
                Logger.LogException(nameof(GlobalSettings) + "." + nameof(UseClientSSL), exc);
                return false;
            }
        }
    }
}
