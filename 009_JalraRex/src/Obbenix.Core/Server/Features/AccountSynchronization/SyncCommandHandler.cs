/*
 * Runs a synchronization for a money account by forwarding the command's postings and flags to the
 * injected use case, and returns its boolean outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Commands.AccountSynchronization.Synchronize;
using Obbenix.Core.Messages.Accounting.Synchronization;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class SyncCommandHandler : IRequestHandler<SyncCommand, bool>
    {
        private readonly ISyncronizeUseCase _syncronizeUseCase;

        public SyncCommandHandler(ISyncronizeUseCase syncronizeUseCase)
        {
            _syncronizeUseCase = syncronizeUseCase ?? throw new ArgumentNullException(nameof(syncronizeUseCase));
        }

        public Task<bool> Handle(SyncCommand request, CancellationToken cancellationToken)
        {
            // The second argument is always false here; it is not taken from the request, unlike
            // the other values.
            return _syncronizeUseCase.Execute(request.MoneyAccountCode, false, request.CommitTransactions, request.Postings, request.IgnoreErrors, cancellationToken);
        }
    }

}
