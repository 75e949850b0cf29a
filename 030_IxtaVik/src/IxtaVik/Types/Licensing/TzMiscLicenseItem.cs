/*
 * License item in the Misc group, licensed only while that group is; the code constructor starts
 * it unlicensed.
 */
namespace IxtaVik
{
    public class TzMiscLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Misc;

        public TzMiscLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }

        public TzMiscLicenseItem(string code, TzLicenseItemType type)
            : base(code, type)
        {
        }
    }
}
