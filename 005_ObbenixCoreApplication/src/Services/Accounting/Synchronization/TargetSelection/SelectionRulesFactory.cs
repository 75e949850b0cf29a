using System.Collections.Generic;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    /// Определяет стратегию применения правил фильтрации для выбора целевых проводок.
    /// </summary>
    public class SelectionRulesFactory : ISelectionRulesFactory
    {
        /// <inheritdoc/>
        public IEnumerable<ISelectionRule> GetRules()
        {
            return new List<ISelectionRule>
            {
                new GeneralSelectionRule(),
                new AccountSelectionRule(),
                new VatSelectionRule(),
                new TextSelectionRule()
            };
        }
    }
}
