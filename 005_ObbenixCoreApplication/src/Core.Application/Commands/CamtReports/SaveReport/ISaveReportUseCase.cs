/*
 * Contract for saving Camt report content passed as a string, with parsing settings and an
 * autoResolve flag, returning a SaveReportResult.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Commands.CamtReports.SaveReport
{
    public interface ISaveReportUseCase
    {
        Task<SaveReportResult> Execute(
            string content,
            bool autoResolve,
            CamtParsingSettings camtParsingSettings,
            CancellationToken cancellationToken);
    }
}
