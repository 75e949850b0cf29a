/*
 * Base for license items in the Client group, such as the client and fiscal-year items.
 */
namespace IxtaVik
{
    public class TzClientModeLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Client;

        public TzClientModeLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
