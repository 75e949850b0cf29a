/*
 * Contract for parsing the Camt reports selected by a ReportFilter into a SynchronizationResult,
 * with a flag that asks for balance calculation.
 */
using System.Threading.Tasks;

using System.Threading;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Messages.Accounting;
using Obbenix.Core.Messages.Accounting.Synchronization;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.ParseCamtReport
{
    public interface IParseCamtReportQuery
    {
        Task<SynchronizationResult> Parse(ReportFilter reportFilter, bool calcBalance, CancellationToken cancellationToken);
    }
}
