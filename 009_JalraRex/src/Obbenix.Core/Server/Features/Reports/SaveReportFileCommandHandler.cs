/*
 * Stores the given content as the file of the report with the request's id through the injected
 * use case; the command itself returns no value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.Reports.SaveFile;
using Obbenix.Core.Messages.Reports;

namespace Obbenix.Core.Server.Features.Reports
{
    public class SaveReportFileHandler : IRequestHandler<SaveFileCommand>
    {
        private readonly ISaveReportFileUseCase _saveReportFileUseCase;

        public SaveReportFileHandler(ISaveReportFileUseCase saveReportFileUseCase)
        {
            _saveReportFileUseCase = saveReportFileUseCase ?? throw new ArgumentNullException(nameof(saveReportFileUseCase));
        }

        public async Task<Unit> Handle(SaveFileCommand request,
            CancellationToken cancellationToken)
        {
            // Unit.Value follows the awaited save, so a returned result means SaveReportFile
            // finished without throwing.
            await _saveReportFileUseCase.SaveReportFile(request.ReportId, request.Content, cancellationToken);
            return Unit.Value;
        }
    }
}
