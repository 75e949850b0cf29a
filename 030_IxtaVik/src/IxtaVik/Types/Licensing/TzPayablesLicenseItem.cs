/*
 * License item in the Payables group; Licensed also requires that group to be licensed.
 */
namespace IxtaVik
{
    public class TzPayablesLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Payables;

        public TzPayablesLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
