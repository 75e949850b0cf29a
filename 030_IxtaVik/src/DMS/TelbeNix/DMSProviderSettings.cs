using System.Collections.Generic;
using System.Linq;
using RenvaVex;

namespace TelbeNix
{
    /// <summary>
    /// Einstellungen eines DMS-Anbieters im DMSManager: sein Typ und seine Profile.
    /// Die Ablagen (Buchungen, Debitoren, Kreditoren, Mandant) liefert das Profil, das sie hat.
    /// </summary>
    public class DMSProviderSettings : Settings
    {
        #region Konstruktor

        public DMSProviderSettings()
        {
            DMSProfilesSettings = new SettingsList<DMSProfileSettings>();
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Typ des Anbieters
        /// </summary>
        public DMSType Type { get; set; }

        /// <summary>
        /// Profile (Anmeldung und Ablagen) des Anbieters
        /// </summary>
        public SettingsList<DMSProfileSettings> DMSProfilesSettings { get; set; }

        /// <summary>
        /// Aktive Buchungsablage eines der Profile
        /// </summary>
        public IDMSTransactionFileSettings TransactionSettings
        {
            get { return DMSProfilesSettings.Select(p => p.TransactionSettings).FirstOrDefault(s => s != null); }
        }

        /// <summary>
        /// Aktive Debitorenablage eines der Profile
        /// </summary>
        public IDMSInvoiceFileSettings ReceivablesSettings
        {
            get { return DMSProfilesSettings.Select(p => p.ReceivablesSettings).FirstOrDefault(s => s != null); }
        }

        /// <summary>
        /// Aktive Kreditorenablage eines der Profile
        /// </summary>
        public IDMSInvoiceFileSettings PayablesSettings
        {
            get { return DMSProfilesSettings.Select(p => p.PayablesSettings).FirstOrDefault(s => s != null); }
        }

        /// <summary>
        /// Aktive Mandantenablage eines der Profile
        /// </summary>
        public IDMSClientFileSettings ClientSettings
        {
            get { return DMSProfilesSettings.Select(p => p.ClientSettings).FirstOrDefault(s => s != null); }
        }

        /// <summary>
        /// Allgemeine Einstellungen des Profils, das gerade bearbeitet wird (nicht gespeichert)
        /// </summary>
        public IDMSGeneralSettings CurrentGeneralSettings
        {
            get { return _currentGeneralSettings; }
        }

        private IDMSGeneralSettings _currentGeneralSettings;

        /// <summary>
        /// Setzt das Profil, das gerade bearbeitet wird
        /// </summary>
        public void SetCurrentSettings(IDMSGeneralSettings settings)
        {
            _currentGeneralSettings = settings;
        }

        #endregion

        #region Ablagen aller Profile

        public IEnumerable<IDMSReportFileSettings> GetReportSettings()
        {
            return DMSProfilesSettings.Where(p => p.ReportSettings != null).SelectMany(p => p.ReportSettings);
        }

        public IEnumerable<IDMSReportFileSettings> GetInactiveReportSettings()
        {
            return DMSProfilesSettings.Where(p => p.InactiveReportSettings != null).SelectMany(p => p.InactiveReportSettings);
        }

        public IEnumerable<IDMSTransactionFileSettings> GetInactiveTransactionSettings()
        {
            return DMSProfilesSettings.Where(p => p.InactiveTransactionSettings != null).SelectMany(p => p.InactiveTransactionSettings);
        }

        public IEnumerable<IDMSInvoiceFileSettings> GetInactivePayablesSettings()
        {
            return DMSProfilesSettings.Where(p => p.InactivePayablesSettings != null).SelectMany(p => p.InactivePayablesSettings);
        }

        public IEnumerable<IDMSInvoiceFileSettings> GetInactiveReceivablesSettings()
        {
            return DMSProfilesSettings.Where(p => p.InactiveReceivablesSettings != null).SelectMany(p => p.InactiveReceivablesSettings);
        }

        public IEnumerable<IDMSClientFileSettings> GetInactiveClientSettings()
        {
            return DMSProfilesSettings.Where(p => p.InactiveClientSettings != null).SelectMany(p => p.InactiveClientSettings);
        }

        public IEnumerable<IDMSGeneralSettings> GetGeneralSettings()
        {
            return DMSProfilesSettings.Where(p => p.GeneralSettings != null).Select(p => p.GeneralSettings);
        }

        #endregion
    }
}
