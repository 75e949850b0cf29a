/*
 * Deletes a report by id through the injected use case, and answers with MediatR's empty Unit once
 * the deletion task completes.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.Reports.Delete;
using Obbenix.Core.Messages.Reports;

namespace Obbenix.Core.Server.Features.Reports
{
    public class DeleteReportHandler : IRequestHandler<DeleteCommand>
    {
        private readonly IDeleteReportUseCase _deleteReportUseCase;

        public DeleteReportHandler(IDeleteReportUseCase deleteReportUseCase)
        {
            _deleteReportUseCase = deleteReportUseCase ??
                                   throw new ArgumentNullException(nameof(deleteReportUseCase));
        }

        public async Task<Unit> Handle(DeleteCommand request,
            CancellationToken cancellationToken)
        {
            // This DeleteCommand comes from the Reports messages namespace and is a separate type
            // from the CAMT reports one, so MediatR routes each to its own handler.
            await _deleteReportUseCase.DeleteReport(request.ReportId, cancellationToken);
            return Unit.Value;
        }
    }
}
