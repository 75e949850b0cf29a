/*
 * Contract for one asynchronous run over a date range, taking an auto-confirm flag and a
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.CamtReports.Synchronize
{
    public interface ISynchronizeUseCase
    {
        Task Execute(bool autoConfirm, DateTime dateFrom, DateTime dateUntil, CancellationToken cancellationToken);
    }
}
