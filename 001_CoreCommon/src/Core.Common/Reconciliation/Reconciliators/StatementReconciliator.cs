/*
 * Reconciles one source statement against one database statement and returns the outcome as a
 * single-element array. Statement errors come from the statement comparer, or are a lone
 * Unrecognized when the database statement is null. Transactions are always reconciled, either
 * against the database statement's transactions or against null, in which case every source
 * transaction comes back unmatched. The source statement must be non-null, since its Transactions
 * are read in both branches.
 */
using System;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Interfaces;

namespace Obbenix.Core.Common.Reconciliation;

public class StatementReconciliator : IReconciliator<CamtStatement, DbStatement, StatementCompareResult>
{
    private IEntityComparer<CamtStatement, DbStatement> _statementComparer;
    private IReconciliator<CamtTransaction[], DbTransaction[], TransactionCompareResult> _transactionReconciliator;

    public StatementReconciliator(
            IEntityComparer<CamtStatement, DbStatement> statementComparer, 
            IReconciliator<CamtTransaction[], DbTransaction[], TransactionCompareResult> transactionReconciliator)
    {
        // Throws if either dependency is null.
        _statementComparer = statementComparer ?? throw new ArgumentException(nameof(statementComparer));
        _transactionReconciliator = transactionReconciliator ?? throw new ArgumentException(nameof(transactionReconciliator));
    }

    public StatementCompareResult[] Reconcile(CamtStatement sourceStatement, DbStatement targretStatement)
    {
        var statementCompareResult = new StatementCompareResult();

        statementCompareResult.Source = sourceStatement;
        statementCompareResult.Target = targretStatement;

        if (targretStatement == null)
        {
            // The statement comparer is skipped here because it reads the target's balances.
            statementCompareResult.Errors = new CompareError[] { new Unrecognized() };
            statementCompareResult.TransactionCompareResults = _transactionReconciliator.Reconcile(sourceStatement.Transactions, null);
        }
        else
        {
            statementCompareResult.Errors = _statementComparer.Compare(sourceStatement, targretStatement);
            statementCompareResult.TransactionCompareResults = _transactionReconciliator.Reconcile(sourceStatement.Transactions, targretStatement.Transactions);
        }

        // Always exactly one element, as the array-returning interface requires.
        return new StatementCompareResult[]
        {
            statementCompareResult
        };
    }
}
