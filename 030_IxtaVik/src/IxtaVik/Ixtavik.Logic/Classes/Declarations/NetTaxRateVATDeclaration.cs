using System;

namespace IxtaVik.E_VAT.Classes
{
    public class NetTaxRateVATDeclaration : VATDeclaration
    {
        public NetTaxRateVATDeclaration()
        {
            NetTaxRateMethod = new NetTaxRateMethod();
        }

        [System.Xml.Serialization.XmlElement(Order = 3)]
        public NetTaxRateMethod NetTaxRateMethod { get; set; }

        protected override FluentValidation.IValidator GetValidator()
        {
            throw new NotSupportedException();
        }
    }
}
