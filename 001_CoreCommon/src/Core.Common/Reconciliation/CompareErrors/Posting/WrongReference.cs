/*
 * Reference mismatch from PostingComparer; TransactionReconciliator strips it from
 * transaction-level results.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class WrongReference: CompareError { }
