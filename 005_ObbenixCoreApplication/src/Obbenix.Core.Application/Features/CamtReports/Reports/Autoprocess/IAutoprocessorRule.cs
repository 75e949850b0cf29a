/*
 * Declares a rule with two async members. CanProcess looks at one TransactionCompareResult and
 * answers with a bool. Process receives a CamtStatement together with a sequence of such results.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.CompareResults;


namespace Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess
{
    public interface IAutoprocessorRule
    {
        Task<bool> CanProcess(Obbenix.Core.Common.Reconciliation.CompareResults.TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike CanProcess, this gets the whole statement and many results at once, and returns
        /// no value.
        /// </summary>
        Task Process(Obbenix.Core.Common.Reconciliation.Entities.CamtStatement statement , IEnumerable<Obbenix.Core.Common.Reconciliation.CompareResults.TransactionCompareResult> results, CancellationToken cancellationToken);
    }
}
