/*
 * Declaration for effective reporting: it adds an EffectiveReportingMethod, serialized as the
 * third XML element, and is checked by its own validator.
 */
using System.Xml.Serialization;
using IxtaVik.E_VAT.Validator;

namespace IxtaVik.E_VAT.Classes
{
    public class EffectiveReportingVATDeclaration : VATDeclaration
    {
        public EffectiveReportingVATDeclaration()
        {
            // The method object starts non-null, so its fields can be set right after
            // construction.
            EffectiveReportingMethod = new EffectiveReportingMethod();
        }

        [XmlElement(Order = 3)]
        public EffectiveReportingMethod EffectiveReportingMethod { get; set; }

        protected override FluentValidation.IValidator GetValidator()
        {
            return new EffectiveReportingVATDeclarationValidator();
        }
    }
}
