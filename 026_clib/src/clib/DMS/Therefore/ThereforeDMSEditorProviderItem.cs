/*
 * Supplies the Therefore pieces of a list-based DMS editor: the base class takes the query manager
 * and provider item, while these overrides return a ThereforeLoginControl built from the profile
 * settings and the therefore_32 bitmap.
 */
using System.Drawing;
using IxtaVik;

namespace TelbeNix
{
    public class ThereforeDMSEditorProviderItem : BaseListDMSEditorProviderItem<ThereforeProxySettings, ThereforeDMSProviderItem>
    {
        public ThereforeDMSEditorProviderItem(IQueryManager queryManager, ThereforeDMSProviderItem providerItem) : base(queryManager, providerItem)
        {
        }

        protected override DMSBaseListLoginControl GetLoginControl(IQueryManager queryManager, DMSProfileSettings settings)
        {
            return new ThereforeLoginControl(queryManager, settings);
        }

        protected override Bitmap OnGetImage()
        {
            return Properties.Resources.therefore_32;
        }
    }
}
