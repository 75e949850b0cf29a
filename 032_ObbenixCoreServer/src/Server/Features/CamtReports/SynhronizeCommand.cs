/*
 * Validates a CAMT report synchronize request and passes it on to the synchronize use case. The
 * validator checks the date range order, and the handler forwards AutoConfirm, both dates and the
 * cancellation token, then returns Unit.
 */
using FluentValidation;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Commands.CamtReports.Synchronize;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class SynhronizeCommandValidator : AbstractValidator<SynchronizeCommand>
    {
        public SynhronizeCommandValidator()
        {
            // Equal dates pass, so a single-day range is valid.
            RuleFor(x => x.DateFrom).LessThanOrEqualTo(x => x.DateUntil);
        }
    }

    public class SynhronizeCommandHandler : IRequestHandler<SynchronizeCommand>
  
    {
        private readonly ISynchronizeUseCase _synchronizeUseCase;

        public SynhronizeCommandHandler(ISynchronizeUseCase synchronizeUseCase)
        {
            // A missing use case fails at construction, not at the first Handle call.
            _synchronizeUseCase = synchronizeUseCase
                        ?? throw new ArgumentNullException(nameof(synchronizeUseCase));
        }
        public async Task<Unit> Handle(SynchronizeCommand request, CancellationToken cancellationToken)
        {
            await _synchronizeUseCase
                .Execute(request.AutoConfirm, request.DateFrom, request.DateUntil, cancellationToken);
            return Unit.Value;

        }
    }
}
