/*
 * Declares the contract for turning one statement string, read with CAMT parsing settings, into an
 * array of statement compare results.
 */
using System.Threading.Tasks;
using System.Threading;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReports.Parse
{
    public interface IParseReportQuery
    {
        Task<StatementCompareResult[]> ParseReport(string statement, CamtParsingSettings parsingSetttings, CancellationToken cancellationToken);
    }
}
