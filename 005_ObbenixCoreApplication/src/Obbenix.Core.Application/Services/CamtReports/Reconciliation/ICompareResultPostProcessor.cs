/*
 * Declares a step that takes an array of statement compare results and a ReportFilter and
 * asynchronously returns a processed array.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface ICompareResultPostProcessor
    {
        Task<StatementCompareResult[]> PostProcess(ReportFilter filter, StatementCompareResult[] result, CancellationToken cancellationTocken);
    }
}
