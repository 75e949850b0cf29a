/*
 * General-ledger item with the fixed code "1040", starting unlicensed.
 */
namespace IxtaVik
{
    public class TzRecurrentTransactionLicenseItem : TzGenerealLedgerLicenseItem
    {
        public TzRecurrentTransactionLicenseItem()
            :base("1040", TzLicenseItemType.RecurrentTransaction)
        {
        }
    }
}
