/*
 * Wraps a number-range object and exposes its ID, account number and voucher number as read-only
 * fields that are fetched on every access.
 */
namespace ATM.AlibabaData
{
	internal class AlibabaNummernkreis : AlibabaEnumerableObject
	{
        internal AlibabaNummernkreis(object _obj) : base(_obj) {}

        public override string ObjectName => "Nummernkreis";

        internal string KreisID => (string)this.GetProperty("KreisID");

        internal string KontoNr => (string)this.GetProperty("KontoNr");

        internal int BelegNr => (int)this.GetProperty("BelegNr");

    }
}
