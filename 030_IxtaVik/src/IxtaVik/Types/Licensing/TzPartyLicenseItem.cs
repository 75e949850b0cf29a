/*
 * General-ledger restriction item registered under the PartyAddress item type; its count is 100
 * while the status is OK and -1 otherwise.
 */
namespace IxtaVik
{
    public class TzPartyLicenseItem : TzGenerealLedgerLicenseItem
    {
        public TzPartyLicenseItem()
            :base(TzLicenseItemType.PartyAddress)
        {

        }

        protected override bool OnGetIsRestriction()
        {
            return true;
        }

        protected override int OnGetDefaultRestriction()
        {
            return 100;
        }

        protected override int OnGetRestrictionCount(int licensedRestriction)
        {
            return -1;
        }

       
    }
}
