/*
 * License item in the Receivables group; a code-built item starts unlicensed, and either kind
 * needs the group licensed.
 */
namespace IxtaVik
{
    public class TzReceivablesLicenseItem : TzLicenseItem
    {
        protected override TzLicenseGroupType GroupType => TzLicenseGroupType.Receivables;

        public TzReceivablesLicenseItem(TzLicenseItemType type)
            : base(type)
        {
        }        

        public TzReceivablesLicenseItem(string code, TzLicenseItemType type)
            : base(code, type)
        {
        }
    }
}
