/*
 * Declaration for the net-tax-rate method, built on the generic TaxRateVATDeclaration base with
 * the method, validator and turnover types. The overrides let the base read and replace the method
 * object and turn a VatGroup plus an amount into a turnover entry.
 */
using IxtaVik.E_VAT.Transformation;
using Obbenix.Core.Server.E_VAT.Validator;

namespace IxtaVik.E_VAT.Classes
{
    public class NetTaxRateVATDeclaration : TaxRateVATDeclaration<NetTaxRateMethod, NetTaxRateVATDeclarationValidator, TurnoverTaxRate>
    {
        public NetTaxRateVATDeclaration()
        {
            NetTaxRateMethod = new NetTaxRateMethod();
        }

        [System.Xml.Serialization.XmlElement(Order = 3)]
        public NetTaxRateMethod NetTaxRateMethod { get; set; }

        /// <summary>
        /// A group with Rate 8.1 and amount 1000 gives TaxRate 8.1 and Turnover 1000. The group's
        /// own Amount and NetAmount are not used here.
        /// </summary>
        public override TurnoverTaxRate CreateTurnover(VatGroup group, decimal amount)
        {
            return new TurnoverTaxRate
            {
                TaxRate = group.Rate,
                Turnover = amount
            };
        }

        public override NetTaxRateMethod GetMethod()
        {
            return NetTaxRateMethod;
        }

        protected override void SetMethod(NetTaxRateMethod method)
        {
            NetTaxRateMethod = method;
        }
    }
}
