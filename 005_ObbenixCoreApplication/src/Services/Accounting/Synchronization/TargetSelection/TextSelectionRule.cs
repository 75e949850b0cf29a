using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Правило выбор подходящей Вген проведуки для отбора по тексту проводки.
    /// </summary>
    public class TextSelectionRule : SelectionRuleBase
    {
        /// <inheritdoc/>
        public override bool Compare(ISourcePosting sourcePosting, ITargetPosting targetPosting)
        {
            return sourcePosting.Text == targetPosting.Text;
        }
    }
}
