/*
 * Item of type NONE in the NONE group, starting licensed.
 */
namespace IxtaVik
{
    public class TzNONELicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.NONE;

        public TzNONELicenseItem()
            : base(TzLicenseItemType.NONE)
        {
        }     
    }
}
