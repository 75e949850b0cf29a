/*
 * Always-licensed client-mode restriction whose count is 4 when the license status is OK and -1
 * otherwise.
 */
namespace IxtaVik
{
    public class TzFiscalYearLicenseItem : TzClientModeLicenseItem
    {
        public TzFiscalYearLicenseItem()
            : base(TzLicenseItemType.FiscalYear)
        {
        }

      

        protected override bool OnGetIsLicensed(bool liceseValue)
        {
            return true;
        }
        protected override bool OnGetIsRestriction()
        {
            return true;
        }

        protected override int OnGetDefaultRestriction()
        {
            return 4;
        }

        /// <summary>
        /// Discards whatever restriction was stored.
        /// </summary>
        protected override int OnGetRestrictionCount(int licensedRestriction)
        {
            return -1;
        }
    }
}
