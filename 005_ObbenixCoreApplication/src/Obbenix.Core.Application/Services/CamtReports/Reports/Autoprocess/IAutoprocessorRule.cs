/*
 * Declares an autoprocessing rule: CanProcess tests one transaction result within its statement
 * result, and Process handles a set of transaction results for that statement.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public interface IAutoprocessorRule
    {
        Task<bool> CanProcess(StatementCompareResult statementCompareResult,
            TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken);
        Task Process(StatementCompareResult statementCompareResult,
            IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken);
    }
}
