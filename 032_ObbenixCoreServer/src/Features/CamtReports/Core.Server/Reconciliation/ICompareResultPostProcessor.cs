/*
 * Defines a synchronous step that maps an array of statement comparison results, given a report
 * filter query, to a result array.
 */
using Obbenix.Core.Common.Messages.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface ICompareResultPostProcessor
    {
        StatementCompareResult[] PostProcess(ReportFilterQuery filter,StatementCompareResult[] result);
    }
}
