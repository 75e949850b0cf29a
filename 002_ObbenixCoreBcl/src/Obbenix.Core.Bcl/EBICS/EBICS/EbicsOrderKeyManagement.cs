/*
 * Base for key-management orders. It clears the order parameters and turns off segments, bank
 * public keys and the transaction phase, so SegmentsCount returns 1 without preparing any data.
 */
namespace LanviRa.EBICS
{
    public abstract class EbicsOrderKeyManagement : EbicsOrder
    {

        public EbicsOrderKeyManagement(EBICSBankSettings bankSettings)
            : base(bankSettings)
        {
            OrderParameters = null;
        }

        public override bool HasSegments
        {
            get
            {
                return false;
            }
        }
        public override bool HasBankPubKeys
        {
            get
            {
                return false;
            }
        }
        public override bool HasTransactionPhase
        {
            get
            {
                return false;
            }
        }
    }
}
