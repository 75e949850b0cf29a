/*
 * Pairs each source posting with a target posting and turns each pair into a result posting.
 * Synchronize first runs an exact-match pass over all source postings, which removes each matched
 * target from a private copy of the target list. It then walks the sources again in order, using
 * the exact match when there is one and otherwise asking the selector to choose among the targets
 * left. Every pair goes to the result factory and then to the validator, which share one
 * SyncContext built for the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Merging;
using Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Validation;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization
{
    public class PostingSynchronizer : IPostingSynchronizer
    {
        private readonly ITargetPostingSelector _postingsSelector;
        private readonly IResultPostingFactory _resultFactory;
        private readonly IPostingValidator _postingValidator;
        private readonly ILogger<PostingSynchronizer> _logger;

        public PostingSynchronizer(
            ITargetPostingSelector postingsSelector,
            IResultPostingFactory resultFactory,
            IPostingValidator postingValidator,
            ILogger<PostingSynchronizer> logger)
        {
            _postingsSelector = postingsSelector ?? throw new ArgumentNullException(nameof(postingsSelector));
            _resultFactory = resultFactory ?? throw new ArgumentNullException(nameof(resultFactory));
            _postingValidator = postingValidator ?? throw new ArgumentNullException(nameof(postingValidator));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Returns one result per source posting, in source order. sourcePostings is enumerated
        /// twice, once by the exact pass and once by the main loop, so both passes must yield the
        /// same items for the dictionary lookups to find them.
        /// </summary>
        public async Task<IEnumerable<IResultPosting>> Synchronize(
            string moneyAccountCode,
            bool autoResolveAccount,
            bool autoResolveVat,
            IEnumerable<ISourcePosting> sourcePostings,
            IEnumerable<ITargetPosting> targetPostings,
            CancellationToken cancellationToken)
        {
            _logger.LogInformation("Start synchronization");

            var result = new List<IResultPosting>();

            var synchronizationContext =
                new SyncContext(moneyAccountCode, autoResolveAccount, autoResolveVat, sourcePostings);

            // ToList builds a new list, so removals made by the exact pass never touch the
            // caller's sequence.
            var targetPostingsList = targetPostings.ToList();
            
            // This must run before the loop so that targets claimed exactly are already gone when
            // the selector picks for the remaining sources.
            var exactPostings = GetExactPostingMatches(targetPostingsList, sourcePostings);

            ITargetPosting targetPosting;

            foreach (var sourcePosting in sourcePostings)
            {
                if (exactPostings.ContainsKey(sourcePosting))
                {
                    targetPosting = exactPostings[sourcePosting];
                }
                else
                {
                    // The selector chooses only from targets that no exact match has claimed.
                    targetPosting = _postingsSelector.FindTargetPosting(targetPostingsList, sourcePosting);
                }

                // Validate receives the merged result, so it must follow Merge. Each source is
                // awaited in turn, not in parallel.
                var resultPosting = await _resultFactory.Merge(synchronizationContext, sourcePosting, targetPosting, cancellationToken);
                await _postingValidator.Validate(synchronizationContext, sourcePosting, targetPosting, resultPosting, cancellationToken);
                result.Add(resultPosting);
            }

            _logger.LogInformation("Synchronization finished");

            return result;
        }

        /// <summary>
        /// Maps each source to its exact target. Removing each match from the list means a target
        /// is claimed by at most one source, and later sources search only what remains.
        /// Dictionary.Add throws if a source equal to one already added also finds a match.
        /// </summary>
        private Dictionary<ISourcePosting, ITargetPosting> GetExactPostingMatches(List<ITargetPosting> targetPostingsList, IEnumerable<ISourcePosting> sourcePostings)
        {
            var result = new Dictionary<ISourcePosting, ITargetPosting>();
            foreach (var sourcePosting in sourcePostings)
            {
                var exactMatch = _postingsSelector.FindExactTargetPosting(targetPostingsList, sourcePosting);

                if (exactMatch != null)
                {
                    result.Add(sourcePosting, exactMatch);
                    targetPostingsList.Remove(exactMatch);
                }
            }

            return result;
        }
    }
}
