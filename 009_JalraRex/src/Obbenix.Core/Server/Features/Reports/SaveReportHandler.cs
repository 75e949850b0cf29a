/*
 * Saves a report through the injected use case and returns the Report that the use case yields.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.Reports.Save;
using Obbenix.Core.Common.DTO.Reports;
using Obbenix.Core.Messages.Reports;

namespace Obbenix.Core.Server.Features.Reports
{
    public class SaveReportHandler : IRequestHandler<SaveCommand, Report>
    {
        private readonly ISaveReportUseCase _saveReportUseCase;

        public SaveReportHandler(ISaveReportUseCase saveReportUseCase)
        {
            // Construction fails when no use case is injected, so Handle can rely on the field
            // being set.
            _saveReportUseCase = saveReportUseCase ??
                                 throw new ArgumentNullException(nameof(saveReportUseCase));
        }

        public Task<Report> Handle(SaveCommand request,
            CancellationToken cancellationToken)
        {
            return _saveReportUseCase.SaveReport(request.Report, cancellationToken);
        }
    }
}
