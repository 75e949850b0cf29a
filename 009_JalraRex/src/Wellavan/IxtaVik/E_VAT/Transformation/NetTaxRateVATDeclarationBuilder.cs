/*
 * Builder for net tax rate declarations, which the generic builder picks for simplified sources.
 */
using IxtaVik.E_VAT.Classes;
using Obbenix.Core.Server.E_VAT.Validator;

namespace IxtaVik.E_VAT.Transformation
{
    public class NetTaxRateVATDeclarationBuilder : TaxRateVATDeclarationBuilder<NetTaxRateVATDeclaration, NetTaxRateMethod, NetTaxRateVATDeclarationValidator, TurnoverTaxRate>
    {
    }
}
