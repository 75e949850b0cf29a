using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Правило выбор подходящей Вген проведуки для базового отбора по дате, сумма, признаку Дт / Кт.
    /// </summary>
    public class GeneralSelectionRule : SelectionRuleBase
    {
        /// <inheritdoc/>
        public override bool IsManadatory => true;
        /// <inheritdoc/>
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return sourcePosting.Date == targetPosting.Date && sourcePosting.Amount == targetPosting.Amount && sourcePosting.IsDebit == targetPosting.IsDebit;
        }
    }
}
