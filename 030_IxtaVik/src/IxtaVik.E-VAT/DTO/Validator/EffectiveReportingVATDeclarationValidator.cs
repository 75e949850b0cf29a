/*
 * Runs the shared declaration rules, then requires an effective reporting method whose GrossOrNet
 * value is 1 or 2.
 */
using FluentValidation;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Validator
{
    public class EffectiveReportingVATDeclarationValidator : VATDeclarationValidator<EffectiveReportingVATDeclaration>
    {
        public EffectiveReportingVATDeclarationValidator()
            : base()
        {
            RuleFor(x => x.EffectiveReportingMethod).NotNull();
            // The guard keeps a missing method block from failing twice.
            RuleFor(x => x.EffectiveReportingMethod.GrossOrNet).InclusiveBetween(1, 2).When(x => x.EffectiveReportingMethod != null);
        }
    }
}
