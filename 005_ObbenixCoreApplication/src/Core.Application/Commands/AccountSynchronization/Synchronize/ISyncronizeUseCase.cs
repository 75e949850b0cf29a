/*
 * Contract for booking parsed postings on a money account; the flags control account
 * auto-resolution, confirmation of created transactions and whether posting errors stop the run.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Commands.AccountSynchronization.Synchronize
{
    public interface ISyncronizeUseCase
    {
        Task<bool> Execute(
            string moneyAccountCode,
            bool autoResolveAccount,
            bool confirmTransaction,
            IEnumerable<ParsedPosting> postings,
            bool ignoreErrors,
            CancellationToken cancellationToken);
    }
}
