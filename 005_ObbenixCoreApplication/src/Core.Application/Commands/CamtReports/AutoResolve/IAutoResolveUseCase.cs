/*
 * Contract for auto-resolving Camt report entries chosen by a ReportFilter, optionally narrowed by
 * a transaction id and a Camt transaction id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Commands.CamtReports.AutoResolve
{
    public interface IAutoResolveUseCase
    {
        Task<bool> Execute(
            ReportFilter reportFilter,
            Guid? transactionId,
            string camtTransactionId,
            CancellationToken cancellationToken);
    }
}
