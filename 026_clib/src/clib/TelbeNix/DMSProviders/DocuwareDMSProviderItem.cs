/*
 * Registers Docuware as a list-based document management provider. The item supplies its localized
 * name, type tag, icon and login control, and creates a DocuwareDMSSettings profile whose general
 * settings are a DocuwareLoginSettings. The generic argument ties both the item and the profile to
 * DocuwareFilesProxySettings.
 */
using System.Windows.Forms;
using RenvaVex;

namespace TelbeNix
{
    public class DocuwareDMSProviderItem : BaseListDMSProviderItem<DocuwareFilesProxySettings>
    {
        public DocuwareDMSProviderItem(IxtaVik.IQueryManager clientManager) : base(clientManager)
        {
        }

        override protected string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(312060, @"Docuware");
        }

        override protected DMSType OnGetType()
        {
            return DMSType.DocuWare;
        }

        override protected DMSBaseListLoginControl GetLoginControl(IxtaVik.IQueryManager clientManager, DMSProfileSettings settings)
        {
            return new DocuwareLoginControl(clientManager, settings);
        }

        override protected DMSProfileSettings OnCreateProfileSettings()
        {
            return new DocuwareDMSSettings();
        }

        override protected System.Drawing.Bitmap OnGetImage()
        {
            return Properties.Resources.docuware1;
        }
    }

    /// <summary>
    /// Only the general-settings part is overridden here, and each call returns a fresh
    /// DocuwareLoginSettings.
    /// </summary>
    public class DocuwareDMSSettings : BaseListDMSSettings<DocuwareFilesProxySettings>
    {
        override protected IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new DocuwareLoginSettings();
        }
    }
}
