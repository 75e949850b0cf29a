/*
 * Declares a provider of the selection rules to apply.
 */
using System.Collections.Generic;
 
namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    public interface ISelectionRulesFactory
    {
        IEnumerable<ISelectionRule> GetRules();
    }
}
