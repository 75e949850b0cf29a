/*
 * Id mismatch from PostingComparer; both reconcilers strip it from stored results, but the rules
 * still see it.
 */
namespace Obbenix.Core.Common.Reconciliation;

public class WrongId: CompareError { }
