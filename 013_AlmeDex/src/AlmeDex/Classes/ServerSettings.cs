/*
 * Plain settings record for one server connection, with public fields for the server address, the
 * SQL connection, the system login, the installation code, certificates, REST and web hosting, and
 * certificate login. Most fields start from TzTypesSettings values, and installationCode starts
 * from the license manager, both read when the object is created. Two computed properties derive
 * whether the server is local and whether REST uses HTTPS.
 */
using System;
using System.Collections.Generic;
using IxtaVik;


namespace AlmeDex
{
    internal class ServerSettings
    {
        public string serverInstance = string.Empty;
        public string instance = string.Empty;
        public List<string> IPList = new List<string>();
        public List<string> IP4List = new List<string>();
        public string ip = TzTypesSettings.ServerIP;
        public UInt16 port = TzTypesSettings.ServerPort;

        public string sqlInstance = TzTypesSettings.SqlInstance;
        public string sqlDatabase = TzTypesSettings.DBName;
        public TzDBSettings dbSettings = new TzDBSettings();
        public bool sqlSSPI = TzTypesSettings.useSSPI;
        public string sqlLogin = TzTypesSettings.saUser;
        public string sqlPassword = TzTypesSettings.saPassword;

        public bool allowRemoteConnections = true;
        public string sysLogin = TzTypesSettings.SysLogin;
        public string sysPassword = TzTypesSettings.SysPassword;

        public string serverInstallationCode = string.Empty;
        /// <summary>
        /// Read once at construction, so a later change in the license manager is not reflected
        /// here.
        /// </summary>
        public string installationCode = TzLicenseManager.LicenseInstance.NativeInstallCode;

        public bool allowMelroVikServices;
        /// <summary>
        /// Nullable, so it starts as null rather than false, and an unset value stays distinct from
        /// an explicit false.
        /// </summary>
        public bool? sendSystemInfo;
        public string serverVersion = string.Empty;
        public string dbVersion = string.Empty;

        public string archivePath = string.Empty;
        public string certThumbprint = string.Empty;
        public string sysCertThumbprint = string.Empty;
        public bool onlySSL;
        public bool checkCertRevocation;

        public string restAddress = TzTypesSettings.RestAddress;
        public UInt16 restApiPort = TzTypesSettings.RestApiPort;
        public string restCertThumbprint = string.Empty;
        public bool hostRestApi;
        public bool hostWebApp;

        public string bbSettings = string.Empty;
        public string externalRestUrl = string.Empty;

        public bool allowCertificateLogin;
        public string certificateLoginRegex = string.Empty;
        public string certificateLoginField = string.Empty;

        /// <summary>
        /// Ordinal, case-sensitive string comparison, true only when serverInstallationCode holds
        /// exactly the same text as installationCode.
        /// </summary>
        internal bool IsLocalServer { get => installationCode == serverInstallationCode; }
        /// <summary>
        /// A null thumbprint counts the same as an empty one, so any non-empty thumbprint switches
        /// this to true.
        /// </summary>
        internal bool useHttps { get => !string.IsNullOrEmpty(restCertThumbprint); }
    }
}
