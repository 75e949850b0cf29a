/*
 * Contract for storing string file content for the report with the given Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.Reports.SaveFile
{
    public interface ISaveReportFileUseCase
    {
        Task SaveReportFile(Guid reportId, string content, CancellationToken cancellationToken);
    }
}
