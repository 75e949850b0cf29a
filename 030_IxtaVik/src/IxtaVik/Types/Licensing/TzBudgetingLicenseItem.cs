/*
 * License item in the Budgeting group; Licensed also requires that group to be licensed.
 */
namespace IxtaVik
{
    public class TzBudgetingLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Budgeting;

        public TzBudgetingLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
    }
}
