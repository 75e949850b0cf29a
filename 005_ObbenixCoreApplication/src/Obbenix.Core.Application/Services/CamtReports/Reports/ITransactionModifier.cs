/*
 * Declares applying a batch of TransactionModify entries asynchronously.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.CamtReports.Reports
{
    public interface ITransactionModifier
    {
        Task Modify(IEnumerable<TransactionModify> transactions, CancellationToken cancellationToken);
    }
}
