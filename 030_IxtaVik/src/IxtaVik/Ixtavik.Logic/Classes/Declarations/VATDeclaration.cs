/*
 * Abstract root of the declarations, tagged with the eCH-0217 namespace and prefix. The
 * constructor creates the general information, turnover computation and other-flows parts, so they
 * are non-null on a new instance. Derived declarations fill XML order 3 with their method element.
 */
using FluentValidation.Results;
using IxtaVik.E_VAT.XML;

namespace IxtaVik.E_VAT.Classes
{
    [VatXml(Namespace = "http://www.ech.ch/xmlns/eCH-0217/1", Prefix = "eCH-0217")]
    public abstract class VATDeclaration
    {
        protected abstract FluentValidation.IValidator GetValidator();

        public VATDeclaration()
        {
            GeneralInformation = new GeneralInformation();
            TurnoverComputation = new TurnoverComputation();
            OtherFlowsOfFunds = new OtherFlowsOfFunds();
        }

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public GeneralInformation GeneralInformation { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 2)]
        public TurnoverComputation TurnoverComputation { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 4)]
        public decimal PayableTax { get; set; }

        [System.Xml.Serialization.XmlElement(Order = 5)]
        public OtherFlowsOfFunds OtherFlowsOfFunds { get; set; }

        public ValidationResult Validate()
        {
            // Each call builds a fresh validator from the derived class and runs it over this
            // instance, typed as VATDeclaration.
            return GetValidator().Validate(new FluentValidation.ValidationContext<VATDeclaration>(this));
        }
    }
}
