
/*
 * Currency license: the inherited check must pass and the currency item's RestrictionCount must
 * differ from 1; && skips the lookup otherwise.
 */
namespace IxtaVik
{
    public class TzCurrencyLicenseAccessModule : TzLicenseAccessModule
    {
        public TzCurrencyLicenseAccessModule() : base(TzLicenseItemType.Currency)
        {
        }

        protected override bool OnGetIsLicensed()
        {
            return base.OnGetIsLicensed() && (TzLicenseManager.LicenseInstance.AllLicenseItems[this.Type] as TzLicenseItem).RestrictionCount != 1;
        }
    }
}
