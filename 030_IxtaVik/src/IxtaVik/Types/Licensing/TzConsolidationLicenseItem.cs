/*
 * License item in the Consolidation group; Licensed also requires that group to be licensed.
 */
namespace IxtaVik
{
    public class TzConsolidationLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Consolidation;

        public TzConsolidationLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
