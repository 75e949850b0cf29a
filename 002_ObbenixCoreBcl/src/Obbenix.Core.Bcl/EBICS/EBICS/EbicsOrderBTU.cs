/*
 * Upload order of type "BTU" that hands its parameters to the base class and also keeps them in a
 * field.
 */
namespace LanviRa.EBICS
{
    public class EbicsOrderBTU : EbicsUploadOrder
    {
        private BTUOrderParameters _orderParameters;

        public EbicsOrderBTU(EBICSBankSettings settings, BTUOrderParameters orderParameters) : base("BTU", settings, orderParameters) { _orderParameters = orderParameters; }

    }
}
