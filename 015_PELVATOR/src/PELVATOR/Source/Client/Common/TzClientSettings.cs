namespace PelvaTor
{
    using System;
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

        /// <summary>
        /// Server der Anmeldung (ip|name[:port]), wie ihn die Anmeldemaske zeigt.
        /// </summary>
        public string Ip
        {
            get { return ServerAddress; }
            set { ServerAddress = value; }
        }

        /// <summary>
        /// Benutzername der Anmeldung.
        /// </summary>
        public string Login
        {
            get { return LoginName; }
            set { LoginName = value; }
        }

        /// <summary>
        /// True, wenn mit dem Windows-Konto angemeldet wird (Single Sign-On).
        /// </summary>
        public bool isSSO
        {
            get { return IsSSO; }
        }

        /// <summary>
        /// True meldet beim Start ohne Rückfrage an.
        /// </summary>
        public new bool isAutoLogin
        {
            get { return IsAutoLogin; }
            set { IsAutoLogin = value; }
        }

        #endregion Properties

        /// <summary>
        /// Merkt sich Server, Benutzer und Passwortschlüssel einer erfolgreichen Anmeldung (mit Zertifikat, SSL und
        /// Systemanmeldung der aktuellen Einstellungen).
        /// </summary>
        public void AddSLP(string server, string login, string passKey, bool savePassword)
        {
            AddSLP(server, login, passKey, CertThumbprint, savePassword, UseSSL, IsSysLogin);
        }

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

        /// <summary>
        /// Gültigkeit (Tage) der Zertifikate, die der Client für die EBICS-Schlüssel selbst erzeugt (FormUpdateKeys);
        /// Registry-Wert CertExpPeriodDays, Vorgabe 5 Jahre.
        /// </summary>
        public int CertExpPeriodDays = 5 * 365;

        protected override bool LoadValue(Microsoft.Win32.RegistryKey key, string keyValueName)
        {
            if (keyValueName.ToUpper() == "CERTEXPPERIODDAYS")
            {
                int days;
                if (int.TryParse(Convert.ToString(key.GetValue(keyValueName)), out days) && days > 0)
                {
                    CertExpPeriodDays = days;
                }
                return true;
            }
            return base.LoadValue(key, keyValueName);
        }
    }
}
