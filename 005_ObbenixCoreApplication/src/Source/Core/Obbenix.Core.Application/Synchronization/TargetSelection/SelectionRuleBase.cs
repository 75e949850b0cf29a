/*
 * Shared filtering for selection rules: Apply runs the subclass's Compare over the candidates and
 * returns the matches as a new list, and a rule counts as optional unless it overrides
 * IsManadatory.
 */
using System.Collections.Generic;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public abstract class SelectionRuleBase : ISelectionRule
    {
        public virtual bool IsManadatory => false;

        public IEnumerable<ITargetPosting> Apply(IEnumerable<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            var filteredTargetPosting = new List<ITargetPosting>();
            foreach (var targetPosting in targetPostings)
            {
                // The loop stops at the first target dated after the source, so callers must pass
                // targets sorted by ascending date; no entry after that point is compared.
                if (targetPosting.Date > sourcePosting.Date)
                    break;

                if (Compare(sourcePosting, targetPosting))
                    filteredTargetPosting.Add(targetPosting);
            }
            return filteredTargetPosting;
        }

        public abstract bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting);
    }
}
