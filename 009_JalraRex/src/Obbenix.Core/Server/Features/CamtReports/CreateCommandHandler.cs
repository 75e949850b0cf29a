/*
 * Saves each CAMT report content in the command through the injected use case and gathers the
 * report ids from every save into one array.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.CamtReports.SaveReport;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class CreateCommandHandler : IRequestHandler<CreateCommand, int[]>
    {
        private readonly ISaveReportUseCase _saveReportUseCase;

        public CreateCommandHandler(ISaveReportUseCase saveReportUseCase)
        {
            _saveReportUseCase =
                saveReportUseCase ?? throw new ArgumentNullException(nameof(saveReportUseCase));
        }

        public async Task<int[]> Handle(CreateCommand request,
            CancellationToken cancellationToken)
        {
            var results = new List<int>();
            // Saves run one after another, so ids keep content order. If the first save returns
            // ids 4 and 5 and the second returns 6, the result is [4, 5, 6].
            foreach (var content in request.Content)
            {
                // If a save throws, the loop stops, and the ids collected so far are not returned.
                var result = await _saveReportUseCase.Execute(content, request.AutoResolve,
                    request.ParseSettings, cancellationToken);
                results.AddRange(result.ReportIds);
            }

            return results.ToArray();
        }
    }
}
