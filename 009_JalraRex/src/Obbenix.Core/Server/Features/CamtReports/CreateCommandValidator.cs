/*
 * Rejects a CreateCommand whose Content is null or an empty collection.
 */
using FluentValidation;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class CreateCommandValidator: AbstractValidator<CreateCommand>
    {
        public CreateCommandValidator()
        {
            RuleFor(x => x.Content).NotEmpty();
        }
    }
}
