/*
 * Profile settings per DMS. AgorumDMSSettings creates its own settings object for each storage
 * kind. Payables and receivables each get a separate AgorumDMSInvoiceFileSettings, while report
 * and client storage throw StorageNotSupportedException. The list-based profiles override only
 * general settings creation, each returning its login settings class.
 */
using RenvaVex;

namespace TelbeNix
{
    public class AgorumDMSSettings : DMSProfileSettings
    {
        protected override IDMSTransactionFileSettings OnCreateTransactionSettings()
        {
            return new AgorumDMSTransactionFileSettings();
        }

        protected override IDMSFileSettings OnCreateFileSettings()
        {
            return new AgorumDMSFileSettings();
        }

        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new AgorumDMSGeneralSettings();
        }
        protected override IDMSInvoiceFileSettings OnCreatePayablesSettings()
        {
            return new AgorumDMSInvoiceFileSettings();
        }
        protected override IDMSInvoiceFileSettings OnCreateReceivablesSettings()
        {
            return new AgorumDMSInvoiceFileSettings();
        }
        /// <summary>
        /// Requesting report or client storage for Agorum always raises
        /// StorageNotSupportedException.
        /// </summary>
        protected override IDMSReportFileSettings OnCreateReportSettings()
        {
            throw new StorageNotSupportedException();
        }
        protected override IDMSClientFileSettings OnCreateClientSettings()
        {
            throw new StorageNotSupportedException();
        }
    }
    /// <summary>
    /// Only the general settings are chosen here; the remaining storage settings come from
    /// BaseListDMSSettings with EloProxySettings.
    /// </summary>
    public class EloDMSSettings : BaseListDMSSettings<EloProxySettings>
    {
        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new EloLoginSettings();
        }
    }
    public class ThereforeDMSSettings : BaseListDMSSettings<ThereforeProxySettings>
    {
        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new ThereforeLoginSettings();
        }
    }

    /// <summary>
    /// M-Files-Profil: Anmeldung (MFilesLoginSettings) und Listen-Ablagen (Tresore)
    /// </summary>
    public class MFilesDMSSettings : BaseListDMSSettings<MFilesProxySettings>
    {
        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new MFilesLoginSettings();
        }
    }

}
