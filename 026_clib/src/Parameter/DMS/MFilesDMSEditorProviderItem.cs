/*
 * Adapts the generic list-based DMS editor to MFiles by supplying its login control and icon; the
 * constructor passes everything straight to the base.
 */
using System.Drawing;

using IxtaVik;

namespace TelbeNix
{
    public class MFilesDMSEditorProviderItem : BaseListDMSEditorProviderItem<MFilesProxySettings, MFilesDMSProviderItem>
    {
        public MFilesDMSEditorProviderItem(IQueryManager queryManager,
                                           MFilesDMSProviderItem providerItem) : base(queryManager, providerItem)
        {
            ;
        }

        /// <summary>
        /// Creates a new login control on each call, handing it the caller's query manager and
        /// profile settings.
        /// </summary>
        protected override DMSBaseListLoginControl GetLoginControl(IQueryManager queryManager, DMSProfileSettings settings) => new MFilesLoginControl(queryManager, settings);
        protected override Bitmap OnGetImage() => Properties.Resources.MFiles.ToBitmap();
    }
}
