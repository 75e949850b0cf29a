/*
 * Declaration for the flat tax rate method. It plugs FlatTaxRateMethod and ActivityTurnoverTaxRate
 * into the generic tax-rate declaration base. That base reaches the method only through GetMethod
 * and SetMethod, and it builds supply entries through CreateTurnover.
 */
using System.Xml.Serialization;
using IxtaVik.E_VAT.Transformation;
using IxtaVik.E_VAT.Validator;

namespace IxtaVik.E_VAT.Classes
{
    public class FlatTaxRateVATDeclaration : TaxRateVATDeclaration<FlatTaxRateMethod, FlatTaxRateVATDeclarationValidator, ActivityTurnoverTaxRate>
    {
        [XmlElement(Order = 3)]
        public FlatTaxRateMethod FlatTaxRateMethod { get; set; }

        /// <summary>
        /// Each VAT group becomes one entry, and the group's description fills Activity.
        /// </summary>
        public override ActivityTurnoverTaxRate CreateTurnover(VatGroup group, decimal amount)
        {
            return new ActivityTurnoverTaxRate
            {
                TaxRate = group.Rate,
                Turnover = amount,
                Activity = group.Description,
            };
        }

        public override FlatTaxRateMethod GetMethod()
        {
            return FlatTaxRateMethod;
        }

        protected override void SetMethod(FlatTaxRateMethod method)
        {
            FlatTaxRateMethod = method;
        }
    }
}
