/*
 * Contract for turning a VAT source into a declaration.
 */
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Transformation
{
    public interface IVatDeclarationBuilder
    {
        VATDeclaration CreateDeclaration(IVatSource source);
    }
}
