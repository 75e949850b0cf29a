/*
 * Client-mode restriction item that is always licensed and reports three fixed header codes.
 */
namespace IxtaVik
{
    public class TzClientLicenseItem : TzClientModeLicenseItem
    {
        public TzClientLicenseItem()
            : base(TzLicenseItemType.Client)
        {
        }

        protected override bool OnGetIsRestriction()
        {
            return true;
        }

        protected override int OnGetDefaultRestriction()
        {
            return 5;
        }
        protected override string[] OnGetLicenseHeaders()
        {
            return new string[] { "1050", "1000", "1900" };
        }

    
        /// <summary>
        /// "1050" gives -1 and any other code gives the default 5; the base stores this result, and
        /// RestrictionCount returns it while the status is not OK.
        /// </summary>
        protected override int OnSetRestriction(string code, int restValue)
        {
            if (code == "1050")
                return -1;

            return OnGetDefaultRestriction();
        }

        protected override bool OnGetCopyMainRestriction()
        {
            return true;
        }

        /// <summary>
        /// Ignores both the stored flag and the group check, so Licensed is always true.
        /// </summary>
        protected override bool OnGetIsLicensed(bool liceseValue)
        {
            return true;
        }

        protected override bool OnCheckOnInsertUpdate()
        {
            return false;
        }
    }
}
