/*
 * Supplies the Elo pieces of a list-based DMS editor: the base class takes the query manager and
 * provider item, while these overrides return an EloLoginControl built from the profile settings
 * and the elo bitmap.
 */
using System.Drawing;
using IxtaVik;

namespace TelbeNix
{
    public class EloDMSEditorProviderItem : BaseListDMSEditorProviderItem<EloProxySettings, EloDMSProviderItem>
    {
        public EloDMSEditorProviderItem(IQueryManager queryManager, EloDMSProviderItem providerItem) : base(queryManager, providerItem)
        {
        }

        protected override DMSBaseListLoginControl GetLoginControl(IQueryManager queryManager, DMSProfileSettings settings)
        {
            return new EloLoginControl(queryManager, settings);
        }

        protected override Bitmap OnGetImage()
        {
            return TelbeNix.Properties.Resources.elo;
        }
    }
}
