/*
 * Declares supplying the selection rules as a sequence, plus one separate exact rule.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public interface ISelectionRulesFactory
    {
        IEnumerable<ISelectionRule> GetRules();
        ISelectionRule GetExactRule();
    }
}
