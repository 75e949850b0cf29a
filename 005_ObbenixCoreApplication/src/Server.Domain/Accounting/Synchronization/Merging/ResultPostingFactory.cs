/*
 * Builds one ResultPosting for a source and target pair by running every injected merge rule on it
 * in turn. All rules share the same result object, so a later rule can overwrite a field an
 * earlier one set. Each rule's errors are appended to one list, which ends up in PostingErrors.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using System.Threading.Tasks;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Microsoft.Extensions.Logging;
using System.Threading;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging
{
    public class ResultPostingFactory : IResultPostingFactory
    {
        IEnumerable<IMergeRule> _rules;

        public ResultPostingFactory(IEnumerable<IMergeRule> rules)
        {
            _rules = rules ?? throw new ArgumentNullException(nameof(rules));
        }

        public async Task<IResultPosting> Merge(SyncContext synchronizationContext, ISourcePosting sourcePosting, ITargetPosting targetPosting, CancellationToken cancellationToken)
        {
            var resultPosting = new ResultPosting();
            var errors = new List<IPostingError>();

            // Rules are awaited one at a time in enumeration order. Stateful rules such as
            // BalanceRule see their calls in exactly this sequence.
            foreach (var rule in _rules)
            {
                var ruleErrors = await rule.Merge(synchronizationContext, sourcePosting, targetPosting, resultPosting, cancellationToken);
                errors.AddRange(ruleErrors);
            }

            resultPosting.PostingErrors = errors.ToArray();

            return resultPosting;
        }
    }
}
