using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Правило выбор подходящей Вген проведуки для отбора по счету.
    /// </summary>
    public class AccountSelectionRule : SelectionRuleBase
    {
        /// <inheritdoc/>
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return sourcePosting.AccountCode == targetPosting.AccountCode;
        }
    }
}
