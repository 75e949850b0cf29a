/*
 * Master-data currency item with code "1030" that is always licensed and counts as a restriction.
 */
namespace IxtaVik
{
    public class TzCurrencyLicenseItem : TzMDLicenseItem
    {
        public TzCurrencyLicenseItem()
            : base("1030", TzLicenseItemType.Currency)
        {
        }

        protected override bool OnGetIsRestriction()
        {
            return true;
        }

        protected override int OnGetDefaultRestriction()
        {
            return -1;
        }

        protected override bool OnGetIsLicensed(bool liceseValue)
        {
            return true;
        }

        /// <summary>
        /// Used only while the status is not OK: a stored count of 0 yields 1, any other value
        /// yields -1; with status OK the default of -1 applies instead.
        /// </summary>
        protected override int OnGetRestrictionCount(int licensedRestriction)
        {
            if (licensedRestriction == 0)
                return 1;

            return -1;
        }

        protected override int OnSetRestriction(string code, int restValue)
        {
            return base.OnSetRestriction(code, restValue);
        }

        protected override bool OnGetCopyMainRestriction()
        {
            return false;
        }
    }
}
