/*
 * Contract that turns a whole VATDeclaration into a serialized string.
 */
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.XML
{
    public interface IVatDeclarationSerializer
    {
        string Serialize(VATDeclaration vatDeclaration);
    }
}
