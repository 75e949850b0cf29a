/*
 * Optional selection rule that keeps target postings whose account code equals the source
 * posting's account code, compared with ==.
 */
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class AccountSelectionRule : SelectionRuleBase
    {
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return sourcePosting.AccountCode == targetPosting.AccountCode;
        }
    }
}
