/*
 * Download order of type "BTD" that passes its BTD parameters to the base class and reports itself
 * as a download.
 */
namespace LanviRa.EBICS

{
    public class EbicsOrderBTD : EbicsDownloadOrder
    {
        public EbicsOrderBTD(EBICSBankSettings settings, BTDOrderParameters orderParameters) : base("BTD", settings, orderParameters) { }

        public override bool IsUpload
        {
            get { return false; }
        }
    }
}
