/*
 * Download order of type "HPD" built directly on EbicsOrder. DZHNN makes IsZipped and IsEncrypted
 * true and IsSigned false, and HasReceipt stays true as in the base.
 */
namespace LanviRa.EBICS
{
    public class EbicsOrderHPD : EbicsOrder
    {
        public EbicsOrderHPD(EBICSBankSettings settings) : base(settings) {
    }

        public override OrderAttributeType OrderAttribute
        {
            get { return OrderAttributeType.DZHNN; }
        }

        public override string OrderTypeString
        {
            get { return "HPD"; }
        }

        public override bool IsUpload
        {
            get { return false; }
        }

        public override bool HasReceipt
        {
            get
            {
                return true;
            }
        }
    }
}
