/*
 * Registers the Obbenix archive as a provider built directly on DMSProviderItem rather than on the
 * list-based base. It therefore takes no query manager at construction and receives one only when
 * its general settings control is requested. Its profile is an ObbenixDMSSettings, and it supplies
 * a name, a type tag and an icon.
 */
using RenvaVex;

namespace TelbeNix
{
    public class ObbenixDMSProviderItem : DMSProviderItem
    {
        override protected string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(311500, @"Obbenix Archive");
        }

        override protected DMSType OnGetType()
        {
            return DMSType.Obbenix;
        }

        override protected DMSProfileSettings OnCreateProfileSettings()
        {
            return new ObbenixDMSSettings();
        }

        override protected DMSLoginControl OnGetGeneralSettingsControl(IxtaVik.IQueryManager clientManager, DMSProfileSettings settings)
        {
            return new ObbenixDMSGeneralSettingsControl(clientManager, settings);
        }

        /// <summary>
        /// This override and the four below it return null, so none of the five file sections has
        /// its own settings control for this provider.
        /// </summary>
        override protected BaseListCustomSettingsControl OnGetTransactionControl(IDMSTransactionFileSettings transactionSettigns, bool loadedFromFile)
        {
            return null;
        }

        override protected BaseListCustomSettingsControl OnGetReceivablesControl(IDMSInvoiceFileSettings receivablesSettings, bool loadedFromFile)
        {
            return null;
        }

        override protected BaseListCustomSettingsControl OnGetPayablesControl(IDMSInvoiceFileSettings payablesSettings, bool loadedFromFile)
        {
            return null;
        }

        override protected BaseListCustomSettingsControl OnGetReportControl(IDMSReportFileSettings reportSettings, bool loadedFromFile)
        {
            return null;
        }

        override protected BaseListCustomSettingsControl OnGetClientControl(IDMSClientFileSettings reportSettings, bool loadedFromFile)
        {
            return null;
        }

        override protected System.Drawing.Bitmap OnGetImage()
        {
            // The resource is passed through ToBitmap to match the Bitmap return type.
            return Properties.Resources.Obbenix.ToBitmap();
        }
    }
}
