/*
 * Previews a synchronization: the money account code and postings from the request go to the
 * injected validate query, and its list of postings is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.AccountSynchronization.Validate;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Messages.Accounting.Synchronization;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class SyncPreviewQueryHandler : IRequestHandler<SyncPreviewQuery, IList<SynchronizationPosting>>
    {
        private readonly IValidateQuery _validateQuery;

        public SyncPreviewQueryHandler(IValidateQuery validateQuery)
        {
            _validateQuery = validateQuery ?? throw new ArgumentNullException(nameof(validateQuery));
        }

        public Task<IList<SynchronizationPosting>> Handle(SyncPreviewQuery request,
            CancellationToken cancellationToken)
        {
            // Only MoneyAccountCode and Postings are read from the request; the task from Validate
            // is passed straight back.
            return _validateQuery.Validate(request.MoneyAccountCode, request.Postings, cancellationToken);
        }
    }
}
