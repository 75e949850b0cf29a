/*
 * Declaration for the flat-tax-rate method. It adds the method element at XML order 3, between the
 * base class's order 2 and order 4 elements, and supplies the validator that the base Validate
 * runs.
 */
using IxtaVik.E_VAT.Validator;
using System.Xml.Serialization;

namespace IxtaVik.E_VAT.Classes
{
    public class FlatTaxRateVATDeclaration : VATDeclaration
    {
        public FlatTaxRateVATDeclaration()
        {
            FlatTaxRateMethod = new FlatTaxRateMethod();
        }

        [XmlElement(Order = 3)]
        public FlatTaxRateMethod FlatTaxRateMethod { get; set; }

        protected override FluentValidation.IValidator GetValidator()
        {
            return new FlatTaxRateVATDeclarationValidator();
        }
    }
}
