/*
 * Base FluentValidation rules for every VAT declaration. Nested When blocks make sure child rules
 * run only when their parent objects exist, so a null GeneralInformation, Uid or VariousDeduction
 * gives one NotNull failure instead of an exception inside the rule expressions.
 */
using FluentValidation;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Validator
{
    public abstract class VATDeclarationValidator<T> : AbstractValidator<T> where T : VATDeclaration
    {
        public VATDeclarationValidator()
        {
            this.RuleFor(x => x.GeneralInformation).NotNull();
            this.When(x => x.GeneralInformation != null, () =>
            {
                this.RuleFor(x => x.GeneralInformation.Uid).NotNull();
                // The GeneralInformation check is repeated so that this condition holds on its
                // own.
                this.When(x => x.GeneralInformation != null && x.GeneralInformation.Uid != null, () =>
                {
                    this.RuleFor(x => x.GeneralInformation.Uid.UidOrganisationId).NotNull();
                    // Requires one to nine digits only: 123456789 passes, while 1234567890 and 12a
                    // fail.
                    this.RuleFor(x => x.GeneralInformation.Uid.UidOrganisationId).Matches(@"^\d{1,9}$");
                });
                this.RuleFor(x => x.GeneralInformation.OrganisationName).Token(255);
                this.RuleFor(x => x.GeneralInformation.TypeOfSubmission).InclusiveBetween(1, 3);
                this.RuleFor(x => x.GeneralInformation.FormOfReporting).InclusiveBetween(1, 2);
                this.RuleFor(x => x.GeneralInformation.BusinessReferenceId).Token(50);
            });

            this.RuleFor(x => x.TurnoverComputation).NotNull();
            this.When(x => x.TurnoverComputation != null && x.TurnoverComputation.VariousDeduction != null, () =>
            {
                // The constructor always creates VariousDeduction, so a description is required
                // even when the amount is zero.
                this.RuleFor(x => x.TurnoverComputation.VariousDeduction).Must(x => !string.IsNullOrWhiteSpace(x.DescriptionVariousDeduction));
            });
        }
    }
}
