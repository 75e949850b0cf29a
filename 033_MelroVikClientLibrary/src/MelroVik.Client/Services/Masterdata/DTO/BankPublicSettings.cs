/*
 * Holds four settable properties that group payment-format specifications, the SEPA direct debit
 * specification and instant payment settings in one object.
 */
namespace MelroVik.Client.Services.Masterdata.DTO
{
    public class BankPublicSettings
    {
        public Specification PainSpecification { get; set; }
        public Specification CamtSpecification { get; set; }
        public SepaDirectDebitSpecification SepaDirectDebitSpecification { get; set; }
        public InstantPaymentSettings InstantPaymentSettings { get; set; }
    }
}
