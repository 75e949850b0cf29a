/*
 * Builds a preview of how uploaded source postings match postings already stored for a money
 * account. It puts the source list in oldest-first order when it runs newest-first and cuts every
 * date to the day. It then uses the list's date span to load confirmed, undeleted contra postings
 * from the repository and maps them to target postings. Both lists go to the synchronizer, whose
 * result is returned.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;
using Obbenix.Core.Server.Domain.Transactions;
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization
{
    /// <summary>
    /// Реализует поиск и сравнение контрпроводок.
    /// </summary>
    public class SyncPreviewProvider : ISyncPreviewProvider
    {
        private readonly IPostingSynchronizer _postingSynchronizer;
        private readonly IPostingRepository _postingRepository;
        private readonly IMapper _mapper;
        private readonly ILogger<SyncPreviewProvider> _logger;
        private readonly Core.Common.Localization.ITextLocalizer _localizer;

        /// <summary>
        /// Создает экземпляр класса <see cref="SyncPreviewProvider"/>.
        /// </summary>
        public SyncPreviewProvider(IPostingSynchronizer postingSynchronizer, IPostingRepository postingRepository, IMapper mapper, ILogger<SyncPreviewProvider> logger, ITextLocalizer localizer)
        {
            // All five dependencies are required, so a missing one fails when the provider is
            // built rather than on the first preview call.
            _postingSynchronizer = postingSynchronizer ?? throw new ArgumentNullException(nameof(postingSynchronizer));
            _postingRepository = postingRepository ?? throw new ArgumentNullException(nameof(postingRepository));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        /// <inheritdoc />
        public async Task<IEnumerable<IResultPosting>> GetSyncPreview(string moneyAccountCode, bool autoResolveVat, IEnumerable<ISourcePosting> sourcePostings, CancellationToken cancellationToken)
        {
            // An empty sequence, or one whose first element is null, throws a localized error
            // before any lookup. The sequence is enumerated several times below, so it must yield
            // the same posting objects on each pass.
            if (sourcePostings.FirstOrDefault() == null)
            {
                throw new Exception(_localizer.Localize("ID_NO_POSTINGS_AVAILABLE"));
            }

            // doReverse ends true only when every change of date between neighbours is a decrease;
            // equal neighbouring dates are skipped. In every other case it ends false or null, and
            // neither reverses the list. Example: dates 5, 5, 3, 1 give true, while 1, 3, 2 end
            // null with a break at the step from 3 to 2.
            bool? doReverse = null;
            var previous = (ISourcePosting)null;
            foreach (var current in sourcePostings)
            {
                if (previous == null)
                {
                    previous = current;
                    continue;
                }

                if (current.Date != previous.Date)
                {
                    if (doReverse == null)
                    {
                        doReverse = current.Date < previous.Date;
                    }
                    else
                    {
                        if (doReverse != (current.Date < previous.Date) || current.Date > previous.Date)
                        {
                            doReverse = null;
                            break;
                        }
                    }
                }

                previous = current;
            }

            // Reverse is deferred, so each later pass reads the original sequence backwards and
            // yields oldest-first order.
            if (doReverse.HasValue && doReverse.Value)
            {
                sourcePostings = sourcePostings.Reverse();
            }

            foreach (var p in sourcePostings)
            {
                // Dropping the time of day makes dateFrom and dateTo whole days and makes later
                // date comparisons per day. This changes the caller's posting objects.
                p.Date = p.Date.Date;
            }

            var dateFrom = sourcePostings.Min(p => p.Date);
            var dateTo = sourcePostings.Max(p => p.Date);
            _logger.LogInformation($"Select contra postings between date {dateFrom}-{dateTo}");
            // Only confirmed, undeleted postings on accounts other than the money account are
            // kept, sorted by ascending date. SelectionRuleBase.Apply stops at the first target
            // dated after its source posting, so it expects this order.
            var targetPostingDtos = (await _postingRepository.GetTransactionByDatesAndAccountCode(dateFrom, dateTo, moneyAccountCode, cancellationToken).ConfigureAwait(false)).Where(p => p.IsConfirmed && !p.IsDeleted && p.AccountCode != moneyAccountCode).OrderBy(p => p.Date).ToList();
            _logger.LogInformation("Map selected postings");
            var targetPostings = _mapper.Map<IEnumerable<ITargetPosting>>(targetPostingDtos);
            _logger.LogInformation($"Count of target postings is {targetPostings?.Count()}");
            // The source postings are passed in their normalised order, and the synchronizer's
            // result is returned as is.
            return await _postingSynchronizer.Synchronize(moneyAccountCode, autoResolveVat, sourcePostings, targetPostings, cancellationToken).ConfigureAwait(false);
        }
    }
}
