/*
 * Chart-of-accounts item in the COA group; the code constructor starts it unlicensed, the
 * type-only one licensed.
 */
namespace IxtaVik
{
    public class TzCOALicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.COA;

        public TzCOALicenseItem(TzLicenseItemType type) : base(type)
        {
        }

        public TzCOALicenseItem(string code, TzLicenseItemType type)
            : base(code, type)
        {
        }
    }
}
