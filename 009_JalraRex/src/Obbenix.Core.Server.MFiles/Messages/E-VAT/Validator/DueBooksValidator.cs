/*
 * Adds one rule to those inherited from VATDeclarationValidator for net tax rate declarations:
 * NetTaxRateMethod must not be null.
 */
using FluentValidation;
using IxtaVik.E_VAT.Classes;
using IxtaVik.E_VAT.Validator;


namespace Obbenix.Core.Server.E_VAT.Validator
{
    public class NetTaxRateVATDeclarationValidator : VATDeclarationValidator<NetTaxRateVATDeclaration>
    {
        public NetTaxRateVATDeclarationValidator()
        {
            RuleFor(x => x.NetTaxRateMethod).NotNull();
        }
    }
}
