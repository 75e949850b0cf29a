/*
 * Declares two postings the same exactly when the errors contain no WrongId, whatever other errors
 * are present.
 */
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;

namespace Obbenix.Core.Common.Reconciliation.Rules;

public class SamePostingsRule : ISamePostingsRule
{
    public bool Verify(CamtPosting source, DbPosting target, CompareError[] errors) => !errors.ContainsError<WrongId>();
}
