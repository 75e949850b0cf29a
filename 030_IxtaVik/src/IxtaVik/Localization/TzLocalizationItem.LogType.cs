namespace IxtaVik
{
    /// <summary>
    /// Übersetzungs-IDs, die Attribute über benannte Konstanten lesen (hier: die Arten der Protokolldateien, LogType).
    /// Die Nummern sind hier vergeben (eigener Bereich 3099xx), keine Datei nennt sie.
    /// </summary>
    public static partial class TzLocalizationItem
    {
        #region LogType

        public const int LogType_Unknown = 309901;
        public const int LogType_Client = 309902;
        public const int LogType_ClientError = 309903;
        public const int LogType_ServerAgent = 309904;
        public const int LogType_ServerAgentError = 309905;
        public const int LogType_ServerService = 309906;
        public const int LogType_Server = 309907;
        public const int LogType_ServerError = 309908;
        public const int LogType_Import = 309909;
        public const int LogType_UtilityService = 309910;
        public const int LogType_Report = 309911;
        public const int LogType_SQLError = 309912;
        public const int LogType_BankCommunication = 309913;
        public const int LogType_Scan = 309914;
        public const int LogType_RestServer = 309915;

        #endregion
    }
}
