/*
 * Base for unsecured upload orders. The DZNNN attribute makes the data compressed but neither
 * encrypted nor signed. The request uses the ebicsUnsecuredRequest root and has no nonce,
 * timestamp, product or authentication signature. Segments, bank keys and the transaction phase
 * stay off, inherited from the key-management base.
 */
namespace LanviRa.EBICS
{
    public abstract class EbicsOrderUnsecuredRequest : EbicsOrderKeyManagement
    {
        public EbicsOrderUnsecuredRequest(EBICSBankSettings bankSettings)
            : base(bankSettings)
        {
            OrderParameters = null;
        }

        public override OrderAttributeType OrderAttribute
        {
            get { return OrderAttributeType.DZNNN; }
        }

        public override string RequestRootElementName
        {
            get { return "ebicsUnsecuredRequest"; }
        }

        public override bool IsUpload
        {
            get { return true; }
        }

        public override bool HasNonce
        {
            get { return false; }
        }

        public override bool HasTimestamp
        {
            get { return false; }
        }

        public override bool HasProduct
        {
            get { return false; }
        }

        public override bool HasAuthSignature
        {
            get { return false; }
        }
    }
}
