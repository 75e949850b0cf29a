/*
 * Handles AutoResolveCommand by passing the whole command, together with its target and CAMT
 * transaction ids, to the injected use case, and returns its boolean result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.CamtReports.AutoResolve;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class AutoResolveCommandHandler : IRequestHandler<AutoResolveCommand, bool>
    {
        private readonly IAutoResolveUseCase _autoResolveUseCase;

        public AutoResolveCommandHandler(IAutoResolveUseCase autoResolveUseCase)
        {
            _autoResolveUseCase = autoResolveUseCase ??
                                  throw new ArgumentNullException(nameof(autoResolveUseCase));
        }

        public async Task<bool> Handle(AutoResolveCommand request,
            CancellationToken cancellationToken)
        {
            // The use case receives the request itself and also two of its fields as separate
            // arguments.
            return await _autoResolveUseCase.Execute(request, request.TargetTransactionId,
                request.CamtTransactionId, cancellationToken);
        }
    }
}
