/*
 * Base of all comparison errors, told apart by runtime type; AutoResolvable is false unless a
 * subclass overrides it.
 */
namespace Obbenix.Core.Common.Reconciliation;

public abstract class CompareError
{
    public virtual bool AutoResolvable => false;
}
