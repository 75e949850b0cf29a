/*
 * Builder for flat tax rate declarations. All of its logic comes from the generic tax-rate builder
 * base.
 */
using IxtaVik.E_VAT.Classes;
using IxtaVik.E_VAT.Validator;

namespace IxtaVik.E_VAT.Transformation
{
    public class FlatTaxRateVATDeclarationBuilder : TaxRateVATDeclarationBuilder<FlatTaxRateVATDeclaration, FlatTaxRateMethod, FlatTaxRateVATDeclarationValidator, ActivityTurnoverTaxRate>
    {
    }
}
