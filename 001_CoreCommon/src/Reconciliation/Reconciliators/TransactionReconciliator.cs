/*
 * Reconciles source transactions against database transactions with the generic three-pass
 * matcher, then reconciles the postings inside each result. Because posting reconciliation runs in
 * OnCreateResult, it happens only for accepted pairs and leftovers, never for pairs a rule
 * rejects. Results are ordered by source position, with target-only transactions last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;
using Obbenix.Core.Common.Reconciliation.Rules;

namespace Obbenix.Core.Common.Reconciliation;

public class TransactionReconciliator: GenericReconciliator<CamtTransaction, DbTransaction, TransactionCompareResult>
{
    private readonly IReconciliator<CamtPosting[], DbPosting[], PostingCompareResult> _postingReconciliator;

    public TransactionReconciliator(
        ISameTransactionsRule sameTransactionRule, 
        ICanBeSameTransactionsRuleStrong canBeSameTransactionRuleStrong, 
        ICanBeSameTransactionsRuleSoft canBeSameTransactionRuleSoft,
        IEntityComparer<CamtTransaction, DbTransaction> comparer,
        IReconciliator<CamtPosting[], DbPosting[], PostingCompareResult> postingReconciliator)
        : base(comparer, sameTransactionRule, canBeSameTransactionRuleStrong, canBeSameTransactionRuleSoft) 
    {
        _postingReconciliator = postingReconciliator ?? throw new ArgumentNullException(nameof(postingReconciliator));
    }

    protected override TransactionCompareResult OnCreateResult(CamtTransaction source, DbTransaction target, CompareError[] errors) =>
        new()
        {
            Source = source,
            Target = target,
            Errors = errors.Where(e => !e.GetType().Equals(typeof(WrongId)) && !e.GetType().Equals(typeof(WrongReference))).ToArray(),
            PostingCompareResults = _postingReconciliator.Reconcile(source?.Postings, target?.Postings)
        };

    protected override TransactionCompareResult[] OnGetResult(List<TransactionCompareResult> result, CamtTransaction[] sources) =>
        result.OrderBy(r => r.Source == null ? int.MaxValue : Array.IndexOf(sources, r.Source)).ToArray();
}
