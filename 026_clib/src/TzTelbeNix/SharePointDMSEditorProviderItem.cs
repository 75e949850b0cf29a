/*
 * Adapts the generic list-based DMS editor to SharePoint; the base class does the editing work,
 * and this subclass only supplies the SharePoint login control and image when the base asks for
 * them.
 */
using TelbeNix.Properties;
using IxtaVik;

namespace TelbeNix
{
    public class SharePointDMSEditorProviderItem : BaseListDMSEditorProviderItem<RenvaVex.SharePointFilesProxySettings, SharePointDMSProviderItem>
    {
        public SharePointDMSEditorProviderItem(IQueryManager queryManager, SharePointDMSProviderItem providerItem)
            :base(queryManager, providerItem)
        {
        }

        /// <summary>
        /// Passes the query manager and profile settings on unchanged to the SharePoint login
        /// control.
        /// </summary>
        protected override DMSBaseListLoginControl GetLoginControl(IQueryManager queryManager, DMSProfileSettings settings)
        {
            return new SharePointLoginControl(queryManager, settings);
        }

        protected override System.Drawing.Bitmap OnGetImage()
        {
            return Resources.sharepoint;
        }
    }
}
