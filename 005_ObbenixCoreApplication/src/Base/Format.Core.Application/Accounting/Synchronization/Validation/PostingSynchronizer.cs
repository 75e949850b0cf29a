/*
 * Synchronizes a sequence of source postings against a pool of target postings, one source posting
 * at a time and in source order. For each source posting, a selector picks a target from a shared
 * working list. A factory then merges the pair into a result posting, and a validator checks the
 * source, target and result together. The returned list holds exactly one result per source
 * posting, in the same order. SyncContext carries the money account code, the VAT flag and the
 * whole source sequence into every merge and validate call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Validation;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Merging;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization
{
    public class PostingSynchronizer : IPostingSynchronizer
    {
        private ITargetPostingSelector _postingsSelector;
        private IResultPostingFactory _resultFactory;
        private IPostingValidator _postingValidator;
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

        public async Task<IEnumerable<IResultPosting>> Synchronize(string moneyAccountCode, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings, IEnumerable<ITargetPosting> targetPostings, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Start synchronization");
            var result = new List<IResultPosting>();
            // Built once and shared by every merge and validate call, so all of them see the same
            // settings and the full source sequence.
            SyncContext synchronizationContext = new SyncContext(moneyAccountCode, autoResolveVat, sourcePostings);
            // One list is shared across all iterations, so anything the selector changes in it
            // affects which targets later source postings can get. The caller's sequence itself is
            // left as it is.
            List<ITargetPosting> targetPostingsList = targetPostings.ToList(); // converting it to List because of use of Remove method, needed for best order selection algorythm
            foreach (var sourcePosting in sourcePostings)
            {
                var targetPosting = _postingsSelector.FindTargetPosting(targetPostingsList, sourcePosting);
                // Awaited in sequence: each source posting is merged and validated before the next
                // one is matched.
                var resultPosting = await _resultFactory.Merge(synchronizationContext, sourcePosting, targetPosting, cancellationToken);
                await _postingValidator.Validate(synchronizationContext, sourcePosting, targetPosting, resultPosting, cancellationToken);
                result.Add(resultPosting);
            }
            _logger.LogInformation("Synchronization finished");
            return result;
        }

    }

    public class SyncContext
    {
        public SyncContext(string moneyAccountCode, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings)
        {
            this.MoneyAccountCode = moneyAccountCode;
            this.AutoResolveVat = autoResolveVat;
            this.SourcePostings = sourcePostings;
        }
        public string MoneyAccountCode { get; }
        public bool AutoResolveVat { get; }

        /// <summary>
        /// The constructor's assignment replaces this initial empty list, so the property holds
        /// whatever was passed in, null included.
        /// </summary>
        public IEnumerable<ISourcePosting> SourcePostings { get; } = new List<ISourcePosting>();
    }
}
