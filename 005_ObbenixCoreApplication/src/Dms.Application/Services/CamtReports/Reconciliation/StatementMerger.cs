/*
 * Merges bank statements into continuous groups after sorting them by start date, end date and
 * creation date. A statement joins the current group when it has the same start date or its
 * opening balance equals the group's closing balance. Otherwise it starts a new group. Every
 * statement is cloned first, and cloning records each transaction's UniqueId in a shared map. A
 * duplicate transaction is then kept only in the statement with the later creation date. This map
 * lives on the instance and persists across calls to Merge.
 */
using System.Collections.Generic;
using System.Linq;

using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class StatementMerger : IStatementMerger
    {
        private Dictionary<string, CamtStatement> _uniqueTransactions = new Dictionary<string, CamtStatement>();

        public IEnumerable<CamtStatement> Merge(IEnumerable<CamtStatement> statements)
        {
            var sortedStatements = statements.OrderBy(s => s.DateFrom).ThenBy(s => s.DateUntil).ThenBy(s => s.CreationDate);

            CamtStatement mergedStatement = null;

            var mergedStatementsGroup = new List<CamtStatement>();

            foreach (var statement in sortedStatements)
            {
                if (mergedStatement == null)
                {
                    mergedStatement = Clone(statement);
                    mergedStatementsGroup.Add(mergedStatement);
                    continue;
                }

                // For example, if the current group closes at 500, a statement opening at 500 is
                // appended to it, while one opening at 480 with a different start date starts a
                // new group.
                if (statement.DateFrom != mergedStatement.DateFrom && !(statement.BalanceFrom == mergedStatement.BalanceUntil))
                {
                    mergedStatement = Clone(statement);
                    mergedStatementsGroup.Add(mergedStatement);
                    continue;
                }

                // The clone registers its transactions under itself, and Merge then re-points
                // those entries to the group.
                Merge(Clone(statement), mergedStatement);
            }

            return mergedStatementsGroup;
        }

        private void Merge(CamtStatement source, CamtStatement target)
        {
            // ToArray takes a snapshot first, because the map is written to inside the loop.
            foreach (var uniqueId in _uniqueTransactions.Where(u => u.Value == source).Select(u => u.Key).ToArray())
            {
                _uniqueTransactions[uniqueId] = target;
            }

            // The target takes the end data of the statement that comes later in sort order.
            target.CreationDate = source.CreationDate;
            target.DateUntil = source.DateUntil;
            target.BalanceUntil = source.BalanceUntil;
            if (target.Transactions == null)
            {
                target.Transactions = source.Transactions;
                return;
            }

            if (source.Transactions != null)
            {
                // This builds a new array with the target's transactions first.
                target.Transactions = target.Transactions.Concat(source.Transactions).ToArray();
            }
        }

        private CamtStatement Clone(CamtStatement source)
        {
            // This is a shallow copy that shares the Transactions array, but deduplication
            // replaces the array rather than editing it.
            var result = new CamtStatement
            {
                AccountNumber = source.AccountNumber,
                BalanceFrom = source.BalanceFrom,
                CreationDate = source.CreationDate,
                BalanceUntil = source.BalanceUntil,
                DateFrom = source.DateFrom,
                DateUntil = source.DateUntil,
                IBAN = source.IBAN,
                Transactions = source.Transactions
            };
            CheckStatementTransactions(result);
            return result;
        }

        private void CheckStatementTransactions(CamtStatement statement)
        {
            if (statement.Transactions == null)
            {
                return;
            }

            // The foreach keeps the array it started with, so replacing statement.Transactions
            // below does not disturb the loop.
            foreach (var transaction in statement.Transactions)
            {
                // Transactions without a UniqueId are never deduplicated.
                if (string.IsNullOrWhiteSpace(transaction.UniqueId))
                {
                    continue;
                }

                if (_uniqueTransactions.TryGetValue(transaction.UniqueId, out var containedStatement))
                {
                    // The later creation date wins. On a tie, the statement already recorded keeps
                    // the transaction, and it is removed from this one.
                    var targetStatement = statement.CreationDate > containedStatement.CreationDate
                        ? statement
                        : containedStatement;

                    var sourceStatement = statement.CreationDate > containedStatement.CreationDate
                        ? containedStatement
                        : statement;

                    _uniqueTransactions[transaction.UniqueId] = targetStatement;

                    sourceStatement.Transactions =
                        sourceStatement.Transactions.Where(t => t.UniqueId != transaction.UniqueId).ToArray();
                }
                else
                {
                    _uniqueTransactions.Add(transaction.UniqueId, statement);
                }
            }
        }
    }
}
