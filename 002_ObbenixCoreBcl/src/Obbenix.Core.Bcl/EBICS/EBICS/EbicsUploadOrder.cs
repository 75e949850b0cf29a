/*
 * Generic upload order that stores the given parameters and reports itself as an upload.
 */
namespace LanviRa.EBICS
{
    public class EbicsUploadOrder : EbicsCustomOrder
    {

        public EbicsUploadOrder(string orderTypeString, EBICSBankSettings settings, EbicsStandartParameters parameters)
            : base(orderTypeString, settings)
        {
            OrderParameters = parameters;
        }

        public override OrderAttributeType OrderAttribute
        {
            get
            {
                // With EnableEDS set the attribute is DZHNN, so IsSigned is false; otherwise it is
                // OZHNN, whose leading 'O' makes IsSigned true. Both compress and encrypt.
                if (BankSettings.EnableEDS)
                    return OrderAttributeType.DZHNN;

                return OrderAttributeType.OZHNN;
            }
        }

        public override bool IsUpload
        {
            get { return true; }
        }
    }
}
