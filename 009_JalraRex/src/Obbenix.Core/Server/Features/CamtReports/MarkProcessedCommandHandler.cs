/*
 * Marks the CAMT report with the request's id as processed through the injected use case; the
 * command returns no value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.CamtReports.MarkProcessed;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class MarkProcessedCommandHandler : IRequestHandler<MarkProcessedCommand>
    {
        private readonly IMarkProcessedUseCase _markProcessedUseCase;

        public MarkProcessedCommandHandler(IMarkProcessedUseCase markProcessedUseCase)
        {
            _markProcessedUseCase = markProcessedUseCase ?? 
                                    throw new ArgumentNullException(nameof(markProcessedUseCase));
        }

        public async Task<Unit> Handle(MarkProcessedCommand request,
            CancellationToken cancellationToken)
        {
            // The await makes sure Unit.Value comes only after the use case completes; a failure
            // there reaches the caller as an exception.
            await _markProcessedUseCase.Execute(request.ReportId, cancellationToken);
            
            return Unit.Value;
        }
    }
}
