/*
 * Base for rules that pick candidate target postings for one source posting. Each subclass
 * supplies Compare, and Apply collects every target that Compare accepts. IsManadatory is false
 * unless a rule overrides it.
 */
using System.Collections.Generic;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Правило выбор подходящей Вген проведуки.
    /// </summary>
    public abstract class SelectionRuleBase : ISelectionRule
    {
        /// <inheritdoc/>
        public abstract bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting);

        /// <inheritdoc/>
        public virtual bool IsManadatory => false;

        /// <inheritdoc/>
        public IEnumerable<ITargetPosting> Apply(IEnumerable<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            List<ITargetPosting> selectedPostings = new List<ITargetPosting>();
            foreach (var targetPosting in targetPostings)
            {
                // The targets must be in ascending date order, because the scan stops at the first
                // one dated after the source posting. Earlier-dated targets still reach Compare.
                if (targetPosting.Date > sourcePosting.Date)
                {
                    break;
                }

                if (Compare(sourcePosting, targetPosting))
                {
                    selectedPostings.Add(targetPosting);
                }
            }

            return selectedPostings;
        }
    }
}
