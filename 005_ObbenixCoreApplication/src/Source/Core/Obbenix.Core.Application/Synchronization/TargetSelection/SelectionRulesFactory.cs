/*
 * Supplies the exact rule and the ordered rule chain, with new instances on each call; order
 * matters because TargetPostingSelector narrows candidates rule by rule, starting with the
 * mandatory general rule.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class SelectionRulesFactory : ISelectionRulesFactory
    {
        public ISelectionRule GetExactRule()
        {
            return new ExactSelectionRule();
        }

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
