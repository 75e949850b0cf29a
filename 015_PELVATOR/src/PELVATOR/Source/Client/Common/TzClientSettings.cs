namespace PelvaTor
{
    using System.IO;

    using IxtaVik;

    /// <summary>
    /// Zusätzliche Einstellungen für den PelvaTor.
    /// </summary>
    public class TzClientSettings : DradaVel.TzClientSettings
    {
        /// <summary>
        /// True, wenn nach der Installation gestartet wird.
        /// </summary>
        public bool isInstall;

        /// <summary>
        /// True, wenn nach der Deinstallation gestartet wird.
        /// </summary>
        public bool isUninstall;

        /// <summary>
        /// Server und Client starten.
        /// </summary>
        public bool singleServer;

        #region Properties

        public override string LoginApp
        {
            get { return "PelvaTor"; }
        }

        public override string REG_KEY
        {
            get { return @"Software\Obbenix Software\Obbenix\PelvaTor"; }
        }

        /// <summary>
        /// Gibt den Ordner der Template Clients an.
        /// </summary>
        public string TemplateClientsFolder
        {
            get { return System.IO.Path.Combine(TzTypesSettings.AppPath, "Resources\\Template Clients"); }
        }

        #endregion Properties

        /// <summary>
        /// True startet den Client mit Logos.
        /// </summary>
        public bool withLogo = true;

        /// <summary>
        /// Name der Konfigurationsdatei.
        /// </summary>
        public string ConfigName = "ObbenixConfig.xml";

        /// <summary>
        /// Name der lokalen Konfigurationsdatei.
        /// </summary>
        /// <value> Default: ObbenixLocalConfig.xml </value>
        public string LocalConfigName = "ObbenixLocalConfig.xml";

        /// <summary>
        /// Anzahl der letzten Buchungen, die sich der Client merkt.
        /// </summary>
        public int countLastTransactions = 50;

        /// <summary>
        /// Konfiguration laden.
        /// </summary>
        public bool isLoadConfig = true;
    }
}
