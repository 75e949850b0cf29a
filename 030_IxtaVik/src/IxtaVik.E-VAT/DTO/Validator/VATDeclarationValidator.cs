/*
 * Defines the rules every VAT declaration shares, and derived validators add their own rules after
 * the base constructor has run. General information and turnover computation are both required.
 * Their inner fields are checked only inside When blocks, so a missing parent gives one error, not
 * a failure on reading its properties.
 */
using FluentValidation;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.Validator
{
    public abstract class VATDeclarationValidator<T> : AbstractValidator<T> where T : VATDeclaration
    {
        public VATDeclarationValidator()
        {
            RuleFor(x => x.GeneralInformation).NotNull();
            When(x => x.GeneralInformation != null, () =>
            {
                RuleFor(x => x.GeneralInformation.Uid).NotNull();
                // The Uid checks are nested one level deeper because Uid itself may be null even
                // when GeneralInformation is present.
                When(x => x.GeneralInformation != null && x.GeneralInformation.Uid != null, () =>
                {
                    RuleFor(x => x.GeneralInformation.Uid.UidOrganisationId).NotNull();
                    // The pattern allows 1 to 9 digits and nothing else, so "123456789" passes and
                    // "1234567890" fails. NotNull stays a separate rule because the regex rule
                    // lets null through.
                    RuleFor(x => x.GeneralInformation.Uid.UidOrganisationId).Matches("^\\d{1,9}$");
                });
                RuleFor(x => x.GeneralInformation.OrganisationName).Token();
                // TypeOfSubmission is limited to 1–3 and FormOfReporting to 1–2.
                RuleFor(x => x.GeneralInformation.TypeOfSubmission).InclusiveBetween(1, 3);
                RuleFor(x => x.GeneralInformation.FormOfReporting).InclusiveBetween(1, 2);
                RuleFor(x => x.GeneralInformation.BusinessReferenceId).Token(50);
            });
            RuleFor(x => x.TurnoverComputation).NotNull();
            // VariousDeduction is optional, but when it is present it must carry a non-blank
            // description.
            When(x => x.TurnoverComputation != null && x.TurnoverComputation.VariousDeduction != null, () =>
            {
                RuleFor(x => x.TurnoverComputation.VariousDeduction).Must(x => !string.IsNullOrWhiteSpace(x.DescriptionVariousDeduction));
            });
        }
    }
}
