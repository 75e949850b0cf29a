/*
 * Deletes the CAMT report with the request's id through the injected use case, and returns
 * MediatR's empty Unit result once that finishes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.CamtReports.DeleteReport;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class DeleteCommandHandler : IRequestHandler<DeleteCommand>
    {
        private readonly IDeleteReportUseCase _deleteReportUseCase;

        public DeleteCommandHandler(IDeleteReportUseCase deleteReportUseCase)
        {
            _deleteReportUseCase = deleteReportUseCase ??
                                   throw new ArgumentNullException(nameof(deleteReportUseCase));
        }

        public async Task<Unit> Handle(DeleteCommand request,
            CancellationToken cancellationToken)
        {
            // Any exception from the use case propagates, so Unit.Value is returned only after
            // Execute completes.
            await _deleteReportUseCase.Execute(request.ReportId, cancellationToken);
            return Unit.Value;
        }
    }
}
