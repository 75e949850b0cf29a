/*
 * License item in the PartyAddress group; Licensed also requires that group to be licensed.
 */
namespace IxtaVik
{
    public class TzPartyAddressLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.PartyAddress;

        public TzPartyAddressLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
