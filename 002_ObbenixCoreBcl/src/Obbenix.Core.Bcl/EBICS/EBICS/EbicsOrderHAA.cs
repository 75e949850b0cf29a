/*
 * Download order of type "HAA" built directly on EbicsOrder with the default request flags. Its
 * DZHNN attribute makes the payload compressed and encrypted but not signed.
 */
namespace LanviRa.EBICS
{
    public class EbicsOrderHAA : EbicsOrder
    {

        public EbicsOrderHAA(EBICSBankSettings settings)
            : base(settings)
        {

        }

        public override OrderAttributeType OrderAttribute
        {
            get { return OrderAttributeType.DZHNN; }
        }

        public override string OrderTypeString
        {
            get { return "HAA"; }
        }

        public override bool IsUpload
        {
            get
            {
                return false;
            }
        }
    }
}
