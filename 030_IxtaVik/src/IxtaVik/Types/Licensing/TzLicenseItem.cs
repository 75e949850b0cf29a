/*
 * Base for items that belong to a license group: each subclass names its group, and Licensed holds
 * only when both the item's own flag and the group's Licensed are true.
 */
namespace IxtaVik
{
    [TzCustomConfigClass]
    public abstract class TzLicenseItem : TzLicenseItemBase
    {
        protected abstract TzLicenseGroupType GroupType { get; }

        protected TzLicenseItem(TzLicenseItemType type)
            : base(true, type)
        {
        }

        protected TzLicenseItem(string code, TzLicenseItemType type)
            : base(code, type)
        {
        }

        public TzLicenseGroup Group
        {
            get
            {
                // Needs LicenseInstance assigned; yields null if no group is stored for GroupType.
                return LicenseInstance.Groups[GroupType] as TzLicenseGroup;
            }
        }


        protected override bool OnGetIsLicensed(bool licenseValue)
        {
            return base.OnGetIsLicensed(licenseValue) && Group.Licensed;
        }
    }
}
