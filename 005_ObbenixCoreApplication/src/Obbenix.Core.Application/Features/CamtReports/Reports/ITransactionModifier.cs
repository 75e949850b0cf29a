/*
 * Declares an asynchronous, cancellable operation that applies a batch of TransactionModify items
 * and returns no value.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public interface ITransactionModifier
    {
        Task Modify(IEnumerable<TransactionModify> transactions , CancellationToken cancellationToken);
    }
}
