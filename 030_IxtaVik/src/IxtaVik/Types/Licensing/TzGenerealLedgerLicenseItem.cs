/*
 * License item in the GenerealLedger group; code-built items start unlicensed, type-built ones
 * licensed.
 */
namespace IxtaVik
{
    public class TzGenerealLedgerLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.GenerealLedger;

        public TzGenerealLedgerLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }

        public TzGenerealLedgerLicenseItem(string code, TzLicenseItemType type)
            :base (code, type)
        {
        }
    }
}
