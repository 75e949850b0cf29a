/*
 * Error returned by PostingComparer for a missing posting and by StatementReconciliator for a
 * missing database statement.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class Unrecognized : CompareError { }
