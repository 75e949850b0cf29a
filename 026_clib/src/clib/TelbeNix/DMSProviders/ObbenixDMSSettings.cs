/*
 * Builds an Obbenix archive profile in which each settings section (general, transaction,
 * receivables, payables, report, client and file) is filled by a Local-prefixed implementation.
 */
using RenvaVex;

namespace TelbeNix
{
    public class ObbenixDMSSettings : DMSProfileSettings
    {
        public ObbenixDMSSettings()
        {
        }

        override protected IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new LocalDMSGeneralSettings();
        }

        override protected IDMSTransactionFileSettings OnCreateTransactionSettings()
        {
            return new LocalDMSTransactionFileSettings();
        }

        /// <summary>
        /// Receivables and payables share the LocalDMSInvoiceFileSettings type, but each call
        /// returns its own instance, so the two sections never point to the same object.
        /// </summary>
        override protected IDMSInvoiceFileSettings OnCreateReceivablesSettings()
        {
            return new LocalDMSInvoiceFileSettings();
        }

        override protected IDMSInvoiceFileSettings OnCreatePayablesSettings()
        {
            return new LocalDMSInvoiceFileSettings();
        }

        override protected IDMSReportFileSettings OnCreateReportSettings()
        {
            return new LocalDMSReportFileSettings();
        }

        override protected IDMSClientFileSettings OnCreateClientSettings()
        {
            return new LocalDMSClientFileSettings();
        }

        override protected IDMSFileSettings OnCreateFileSettings()
        {
            return new LocalDMSFileSettings();
        }
    }
}
