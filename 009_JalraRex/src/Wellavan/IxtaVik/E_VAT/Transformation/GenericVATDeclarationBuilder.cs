/*
 * Chooses the concrete builder from the source: simplified sources get the net tax rate builder
 * and all others get the effective reporting builder. The call is then delegated to that builder.
 */
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public class GenericVATDeclarationBuilder : IVatDeclarationBuilder
    {
        public VATDeclaration CreateDeclaration(IVatSource source)
        {
            IVatDeclarationBuilder builder;

            if (source.Simplified)
                builder = new NetTaxRateVATDeclarationBuilder();
            else
                builder = new EffectiveReportingVATDeclarationBuilder();

            return builder.CreateDeclaration(source);
        }
    }
}
