/*
 * Contract for checking parsed postings against a money account code and returning the result as a
 * list of SynchronizationPosting.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

using Obbenix.Core.Common.DTO.Accounting.Syncronization;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.Validate
{
    public interface IValidateQuery
    {
        Task<IList<SynchronizationPosting>> Validate(
            string moneyAccountCode,
            IEnumerable<ParsedPosting> postings,
            CancellationToken cancellationToken);
    }
}
