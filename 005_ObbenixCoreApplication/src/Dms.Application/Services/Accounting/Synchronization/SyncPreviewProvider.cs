/*
 * Builds a preview of synchronizing a batch of source postings against the postings already stored
 * for a money account. GetSyncPreview rejects an empty batch, reverses a batch whose dates run
 * backwards and cuts every source date to its day. It then loads stored postings between the
 * earliest and latest of those days, narrows them with the preprocessor, maps them to target
 * postings and hands both sides to the synchronizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using AutoMapper;

using Microsoft.Extensions.Logging;

using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Providers.Postings.DTO;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;
using Obbenix.Core.Common.Localization;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization
{
    public class SyncPreviewProvider : ISyncPreviewProvider
    {
        private readonly IPostingSynchronizer _postingSynchronizer;
        private readonly IPostingsProvider _postingProvider;
        private readonly IMapper _mapper;
        private readonly ILogger<SyncPreviewProvider> _logger;
        private readonly ITextLocalizer _localizer;
        private readonly TargetPostingPreprocessor _targetPostingPreprocessor = new TargetPostingPreprocessor();

        public SyncPreviewProvider(
            IPostingSynchronizer postingSynchronizer,
            IPostingsProvider postingsProvider,
            IMapper mapper,
            ILogger<SyncPreviewProvider> logger,
            ITextLocalizer localizer)
        {
            _postingSynchronizer = postingSynchronizer ?? throw new ArgumentNullException(nameof(postingSynchronizer));
            _postingProvider = postingsProvider ?? throw new ArgumentNullException(nameof(postingsProvider));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public async Task<IEnumerable<IResultPosting>> GetSyncPreview(
            string moneyAccountCode,
            bool autoResolveAccount,
            bool autoResolveVat,
            IEnumerable<ISourcePosting> sourcePostings,
            CancellationToken cancellationToken)
        {
            // An empty batch, or one whose first item is null, stops here with a localized
            // message.
            if (sourcePostings.FirstOrDefault() == null)
            {
                throw new Exception(_localizer.Localize("ID_NO_POSTINGS_AVAILABLE"));
            }

            // Stays null until two neighbouring postings differ in date; the first such pair sets
            // the direction.
            bool? isDescendingDates = null;

            ISourcePosting previousPosting = null;

            foreach (var posting in sourcePostings)
            {
                if (previousPosting == null)
                {
                    previousPosting = posting;
                    continue;
                }

                if (posting.Date != previousPosting.Date)
                {
                    if (isDescendingDates == null)
                    {
                        isDescendingDates = posting.Date < previousPosting.Date;
                    }
                    else
                    {
                        // Any later step against the set direction, or any step up at all, clears
                        // the flag and stops the scan. For example, dates 3, 3, 2, 1 end true,
                        // while 1, 2, 3 end null at the second rise. So only runs that never rise
                        // and fall at least once end true.
                        if (isDescendingDates != posting.Date < previousPosting.Date || posting.Date > previousPosting.Date)
                        {
                            isDescendingDates = null;
                            break;
                        }
                    }
                }

                previousPosting = posting;
            }

            // Only a true flag reverses the batch; null and false keep the incoming order. This
            // way a descending batch reaches the synchronizer oldest first.
            if (isDescendingDates != null && (bool)isDescendingDates)
            {
                sourcePostings = sourcePostings.Reverse();
            }

            // Changes the caller's posting objects in place by dropping the time of day, so 14:30
            // on a day becomes midnight of that day. The min and max below then bound whole days.
            foreach (var postingDto in sourcePostings)
            {
                postingDto.Date = postingDto.Date.Date;
            }

            var minDate = sourcePostings.Min(p => p.Date);
            var maxDate = sourcePostings.Max(p => p.Date);

            _logger.LogInformation($"Select contra postings between date {minDate}-{maxDate}");

            // ConfigureAwait(false) means the rest of the method need not resume on the caller's
            // synchronization context.
            IEnumerable<Posting> postings = await _postingProvider.GetPostingsByDatesAndAccountCode(minDate, maxDate, moneyAccountCode, cancellationToken).ConfigureAwait(false);
            // The preprocessor narrows the stored postings, using the money account code, before
            // they are mapped to target postings.
            postings = _targetPostingPreprocessor.GetContraPostings(postings, moneyAccountCode);

            _logger.LogInformation("Map selected postings");
            var targetPostings = _mapper.Map<IEnumerable<ITargetPosting>>(postings);
            _logger.LogInformation($"Count of target postings is {targetPostings?.Count()}");

            // The synchronizer copies the mapped targets into its own list before matching, so
            // this sequence is left as mapped.
            return await _postingSynchronizer.Synchronize(
                       moneyAccountCode,
                       autoResolveAccount,
                       autoResolveVat,
                       sourcePostings,
                       targetPostings,
                       cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
