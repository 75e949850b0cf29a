/*
 * A general-transaction license item that always reports a restriction, defaults it to 200 and
 * fixes its restriction count at -1.
 */
namespace IxtaVik
{
	public class TzTransactionLicenseItem : TzGenerealLedgerLicenseItem
	{
		public TzTransactionLicenseItem()
			: base(TzLicenseItemType.GeneralTransaction)
		{			
		}

		protected override bool OnGetIsRestriction()
		{
			return true;
		}

		protected override int OnGetDefaultRestriction()
		{
			return 200;
		}

		protected override int OnGetRestrictionCount(int licensedRestriction)
		{
			return -1;
		}

	}
}
