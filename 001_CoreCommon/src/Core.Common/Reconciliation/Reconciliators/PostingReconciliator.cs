/*
 * Reconciles source postings against database postings with the generic three-pass matcher.
 * Results keep every comparer error except WrongId and are ordered by the source posting's input
 * position, with target-only results last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;
using Obbenix.Core.Common.Reconciliation.Rules;

namespace Obbenix.Core.Common.Reconciliation;

public class PostingReconciliator : GenericReconciliator<CamtPosting, DbPosting, PostingCompareResult>
{
    public PostingReconciliator(
        ISamePostingsRule samePostingRule, 
        ICanBeSamePostingsRuleStrong canBeSamePostingRuleStrong, 
        ICanBeSamePostingsRuleSoft canBeSamePostingRuleSoft,
        IEntityComparer<CamtPosting, DbPosting> comparer) 
        : base(comparer, samePostingRule, canBeSamePostingRuleStrong, canBeSamePostingRuleSoft) { }

    protected override PostingCompareResult OnCreateResult(CamtPosting source, DbPosting target, CompareError[] errors) =>
        new PostingCompareResult
        {
            Source = source,
            Target = target,
            Errors = errors.Where(e => !e.GetType().Equals(typeof(WrongId))).ToArray()
        };

    protected override PostingCompareResult[] OnGetResult(List<PostingCompareResult> result, CamtPosting[] sources) => 
        result.OrderBy(r => r.Source == null ? int.MaxValue : Array.IndexOf(sources, r.Source)).ToArray();
}
