/*
 * License item in the MasterData group; code-built items start unlicensed, and all need the group
 * licensed.
 */
namespace IxtaVik
{
    public class TzMDLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.MasterData;

        public TzMDLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }
        public TzMDLicenseItem(string code, TzLicenseItemType type)
            :base(code, type)
        {
        }
    }
}
