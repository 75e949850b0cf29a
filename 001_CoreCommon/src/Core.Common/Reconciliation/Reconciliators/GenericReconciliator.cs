/*
 * Pairs two arrays of items in three passes of decreasing strictness, then reports what stays
 * unpaired. Each pass compares every remaining source with every remaining target and asks that
 * pass's rule whether the pair qualifies given the comparison errors. On success it records a
 * result and removes both items, so looser passes cannot reuse them. Each leftover source or
 * target then yields a one-sided result compared against null, and subclasses build each result
 * and set the final order.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Common.Reconciliation.Interfaces;
using Obbenix.Core.Common.Reconciliation.Rules;

namespace Obbenix.Core.Common.Reconciliation;

public abstract class GenericReconciliator<TSource, TTarget, TResult> : IReconciliator<TSource[], TTarget[], TResult>
    where TSource : class
    where TTarget : class
{
    private readonly IEntityComparer<TSource, TTarget> _comparer;
    private readonly ISameRule<TSource, TTarget> _sameRule;
    private readonly ICanBeSameRuleStrong<TSource, TTarget> _canBeSameRuleStrong;
    private readonly ICanBeSameRuleSoft<TSource, TTarget> _canBeSameRuleSoft;

    /// <summary>
    /// Called once per accepted pair and once per leftover item; for leftovers the other side is
    /// null.
    /// </summary>
    protected abstract TResult OnCreateResult(TSource source, TTarget target, CompareError[] errors);
    /// <summary>
    /// Receives all results plus the caller's original sources array, which may be null.
    /// </summary>
    protected abstract TResult[] OnGetResult(List<TResult> result, TSource[] sources);

    public GenericReconciliator(
            IEntityComparer<TSource, TTarget> comparer,
            ISameRule<TSource, TTarget> sameRule, 
            ICanBeSameRuleStrong<TSource, TTarget> canBeSameRuleStrong, 
            ICanBeSameRuleSoft<TSource, TTarget> canBeSameRuleSoft)
    {
        _comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
        _sameRule = sameRule ?? throw new ArgumentNullException(nameof(sameRule));
        _canBeSameRuleStrong = canBeSameRuleStrong ?? throw new ArgumentNullException(nameof(canBeSameRuleStrong));
        _canBeSameRuleSoft = canBeSameRuleSoft ?? throw new ArgumentNullException(nameof(canBeSameRuleSoft));
    }
    
    public TResult[] Reconcile(TSource[] sources, TTarget[] targrets)
    {
        var resultList = new List<TResult>();

        // Copies the inputs into lists so removals leave the caller's arrays untouched; a null
        // array counts as empty.
        var sourceList = sources == null ? new List<TSource>() : new List<TSource>(sources!);
        var targretList = targrets == null ? new List<TTarget>() : new List<TTarget>(targrets!); 

        // Order matters: a pair taken by the same rule is no longer offered to the strong or soft
        // rule.
        ApplyRule(sourceList, targretList, resultList, _sameRule);
        ApplyRule(sourceList, targretList, resultList, _canBeSameRuleStrong);
        ApplyRule(sourceList, targretList, resultList, _canBeSameRuleSoft);

        // default is null here because both type parameters are classes.
        foreach (var source in sourceList) resultList.Add(OnCreateResult(source, default, _comparer.Compare(source, default)));
        foreach (var target in targretList) resultList.Add(OnCreateResult(default, target, _comparer.Compare(default, target)));

        return OnGetResult(resultList, sources);
    }

    /// <summary>
    /// Greedy first fit: each source takes the first remaining target the rule accepts, so results
    /// depend on input order. Example: sources [A,B], targets [X,Y]; if A is accepted with Y, both
    /// go and B is tested only against X.
    /// </summary>
    private void ApplyRule(List<TSource> sourceList, List<TTarget> targetList, List<TResult> results, IRule<TSource, TTarget> rule)
    {
        for (int s = 0; s < sourceList.Count; s++)
        {
            var currentSource = sourceList[s];
            for (int t = 0; t < targetList.Count; t++)
            {
                var currentTarfget = targetList[t];
                // The rule gets the comparer's full error list, before any subclass filtering.
                var currentErrors = _comparer.Compare(currentSource, currentTarfget);

                if (rule.Verify(currentSource, currentTarfget, currentErrors))
                {
                    results.Add(OnCreateResult(currentSource, currentTarfget, currentErrors));
                    // The decrements offset RemoveAt, so the loop increment lands on the item that
                    // shifted into slot s; break ends the scan for this source.
                    sourceList.RemoveAt(s--);
                    targetList.RemoveAt(t--);
                    break;
                }
            }
        }
    }
}
