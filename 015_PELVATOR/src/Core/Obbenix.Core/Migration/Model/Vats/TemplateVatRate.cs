/*
 * Template rate entry. The constructor's quota argument is stored in Quote, and AccountCode is the
 * only value that can be changed later.
 */
namespace Obbenix.Core.Migration.Model.Vats
{
    public class TemplateVatRate
    {
        public TemplateVatRate(decimal rate, decimal quota, bool isInputTax, Vat vat, string accountCode)
        {
            Rate = rate;
            Quote = quota;
            IsInputTax = isInputTax;
            Vat = vat;
            AccountCode = accountCode;
        }

        public decimal Rate { get; }
        public decimal Quote { get; }
        public bool IsInputTax { get; }
        public Vat Vat { get; }
        public string AccountCode { get; set; }
    }
}
