/*
 * Chooses a builder from the source's Simplified flag and returns whatever that builder produces.
 */
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public class GenericVATDeclarationBuilder : IVatDeclarationBuilder
    {
        public VATDeclaration CreateDeclaration(IVatSource source)
        {
            // When Simplified is true, the net-tax-rate builder is used; when it is false, the
            // effective-reporting builder is used. A new builder is created on each call.
            IVatDeclarationBuilder builder = source.Simplified
                ? new NetTaxRateVATDeclarationBuilder() as IVatDeclarationBuilder
                : new EffectiveReportingVATDeclarationBuilder();

            return builder.CreateDeclaration(source);
        }
    }
}
