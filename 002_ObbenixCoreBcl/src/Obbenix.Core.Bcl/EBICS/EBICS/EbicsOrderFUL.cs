/*
 * Upload order of type "FUL" whose parameters combine the file format with the settings' country
 * code.
 */
namespace LanviRa.EBICS
{
    public class EbicsOrderFUL : EbicsUploadOrder
    {
        public EbicsOrderFUL(EBICSBankSettings settings, string fileFormat)
            : base("FUL", settings, new FULOrderParams(fileFormat, settings.CountryCode))
        {
        }
    }
}
