/*
 * Declares an async step that takes a ReportFilter and an array of StatementCompareResult values
 * and returns an array of the same type.
 */
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface ICompareResultPostProcessor
    {
        Task<StatementCompareResult[]> PostProcess(ReportFilter filter, StatementCompareResult[] result, CancellationToken cancellationTocken);
    }
}
