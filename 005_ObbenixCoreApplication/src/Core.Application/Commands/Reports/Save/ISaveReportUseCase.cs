/*
 * Contract for saving a report DTO and getting a report DTO back from the save.
 */
using System.Threading;
using System.Threading.Tasks;

using DTO = Obbenix.Core.Common.DTO;

namespace Obbenix.Core.Application.Commands.Reports.Save
{
    public interface ISaveReportUseCase
    {
        Task<DTO.Reports.Report> SaveReport(DTO.Reports.Report report, CancellationToken cancellationToken);
    }
}
