/*
 * Validates two VAT declaration variants, each adding rules for its method-specific section on top
 * of the base validator's rules.
 */
using FluentValidation;
using System.Linq;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Validator
{
    public class EffectiveReportingVATDeclarationValidator : VATDeclarationValidator<EffectiveReportingVATDeclaration>
    {
        public EffectiveReportingVATDeclarationValidator()
        {
            this.RuleFor(x => x.EffectiveReportingMethod).NotNull();
            // When skips this check while the section is null, which NotNull already reports; only
            // 1 and 2 pass.
            this.RuleFor(x => x.EffectiveReportingMethod.GrossOrNet).InclusiveBetween(1, 2).When(x => x.EffectiveReportingMethod != null);
        }
    }

    public class FlatTaxRateVATDeclarationValidator : VATDeclarationValidator<FlatTaxRateVATDeclaration>
    {
        public FlatTaxRateVATDeclarationValidator()
        {
            this.RuleFor(x => x.FlatTaxRateMethod).NotNull();

            // Each entry needs a non-blank Activity; a null or empty array skips the check.
            this.RuleFor(x => x.FlatTaxRateMethod.SuppliesPerTaxRate)
                .Must(x => x.All(s => !string.IsNullOrWhiteSpace(s.Activity))).When(x => x.FlatTaxRateMethod != null && x.FlatTaxRateMethod.SuppliesPerTaxRate != null && x.FlatTaxRateMethod.SuppliesPerTaxRate.Length > 0);



        }
    }
}
