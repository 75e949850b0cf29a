/*
 * Registers SharePoint as a list-based document management provider. The item gives its localized
 * name, type tag, icon and a SharePointLoginControl, and creates a SharePointDMSSettings profile.
 * Both classes take SharePointFilesProxySettings as the generic argument, which keeps the item and
 * its profile on the same file-settings type.
 */
using System.Windows.Forms;
using RenvaVex;

namespace TelbeNix
{
    public class SharePointDMSProviderItem : BaseListDMSProviderItem<SharePointFilesProxySettings>
    {
        public SharePointDMSProviderItem(IxtaVik.IQueryManager clientManager) : base(clientManager)
        {
        }

        override protected string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(312062, @"SharePoint");
        }

        override protected DMSType OnGetType()
        {
            return DMSType.SharePoint;
        }

        override protected DMSBaseListLoginControl GetLoginControl(IxtaVik.IQueryManager clientManager, DMSProfileSettings settings)
        {
            return new SharePointLoginControl(clientManager, settings);
        }

        override protected DMSProfileSettings OnCreateProfileSettings()
        {
            return new SharePointDMSSettings();
        }

        override protected System.Drawing.Bitmap OnGetImage()
        {
            return Properties.Resources.sharepoint;
        }
    }

    /// <summary>
    /// Only the general settings are overridden, and each call returns a new
    /// SharePointLoginSettings.
    /// </summary>
    public class SharePointDMSSettings : BaseListDMSSettings<SharePointFilesProxySettings>
    {
        override protected IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new SharePointLoginSettings();
        }
    }
}
