/*
 * Opening-balance mismatch raised by StatementComparer; not auto-resolvable.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class WrongBalanceFrom: CompareError
{
}
