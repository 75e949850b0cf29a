/*
 * Adds flat tax rate checks to the shared declaration rules: the method block must be present.
 */
using FluentValidation;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Validator
{
    public class FlatTaxRateVATDeclarationValidator : VATDeclarationValidator<FlatTaxRateVATDeclaration>
    {
        public FlatTaxRateVATDeclarationValidator()
            : base()
        {
            RuleFor(x => x.FlatTaxRateMethod).NotNull();
            // A null or empty SuppliesPerTaxRate array passes, but when entries exist, every one
            // of them needs an Activity that is not blank.
            When(x => x.FlatTaxRateMethod != null && x.FlatTaxRateMethod.SuppliesPerTaxRate != null && x.FlatTaxRateMethod.SuppliesPerTaxRate.Length > 0, () =>
            {
                RuleFor(x => x.FlatTaxRateMethod.SuppliesPerTaxRate).Must(x => x.All(s => !string.IsNullOrWhiteSpace(s.Activity)));
            });
        }
    }
}
