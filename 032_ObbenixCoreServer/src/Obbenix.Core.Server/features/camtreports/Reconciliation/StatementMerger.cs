/*
 * Combines account statements into fewer, longer ones and drops transactions that appear in more
 * than one statement. Statements are sorted by period and creation date, and each one is cloned.
 * Cloning records every transaction UniqueId in a dictionary that lives as long as the merger, so
 * duplicates are resolved before any merging. Each clone either starts a new merged statement or
 * is folded into the current one, which then takes over its end date, end balance, creation date
 * and transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class StatementMerger : IStatementMerger
    {
        /// <summary>
        /// Maps a transaction UniqueId to the statement that keeps that transaction; it is not
        /// cleared between Merge calls.
        /// </summary>
        private Dictionary<string, CamtStatement> _uniqueTransactions = new Dictionary<string, CamtStatement>();
        public IEnumerable<CamtStatement> Merge(IEnumerable<CamtStatement> statements)
        {
            var statementsList = statements.OrderBy(s => s.DateFrom).ThenBy(s => s.DateUntil).ThenBy(s => s.CreationDate);
            CamtStatement? currentStatement = null;
            var mergedStatements = new List<CamtStatement>();
            foreach (var statement in statementsList)
            {
                if (currentStatement == null)
                {
                    currentStatement = Clone(statement);
                    mergedStatements.Add(currentStatement);
                    continue;
                }
                // A statement joins the current one when it starts on the same date or continues
                // its balance. For example, if the current statement ends with balance 500 and the
                // next opens with 500, they are joined; anything else starts a new merged
                // statement.
                if (statement.DateFrom == currentStatement.DateFrom || statement.BalanceFrom == currentStatement.BalanceUntil)
                {
                    Merge(Clone(statement), currentStatement);
                    continue;
                }

                currentStatement = Clone(statement);
                mergedStatements.Add(currentStatement);
            }
            return mergedStatements;
        }

        private void Merge(CamtStatement source, CamtStatement target)
        {
            // Entries pointing at the source clone are redirected to the target, because the
            // source is never added to the result.
            foreach (var uniqueId in _uniqueTransactions.Where(u => u.Value == source).Select(u => u.Key).ToArray())
            {
                _uniqueTransactions[uniqueId] = target;
            }

            target.CreationDate = source.CreationDate;
            target.DateUntil = source.DateUntil;
            target.BalanceUntil = source.BalanceUntil;
            // A target with no transactions takes the source array as it is; a null source array
            // leaves the target's transactions unchanged.
            if (target.Transactions == null)
            {
                target.Transactions = source.Transactions;
                return;
            }
            if (source.Transactions != null)
            {
                target.Transactions = target.Transactions.Concat(source.Transactions).ToArray();
            }
        }

        /// <summary>
        /// Copies the fields and the transactions array reference, then removes transactions
        /// already claimed by another statement.
        /// </summary>
        private CamtStatement Clone(CamtStatement source)
        {
            var statement = new CamtStatement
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
            CheckStatementTransactions(statement);
            return statement;
        }

        private void CheckStatementTransactions(CamtStatement statement)
        {
            if (statement.Transactions == null)
            {
                return;
            }
            foreach (var transaction in statement.Transactions)
            {
                if(!String.IsNullOrWhiteSpace(transaction.UniqueId))
                {
                    if(_uniqueTransactions.TryGetValue(transaction.UniqueId, out CamtStatement? value))
                    {
                        // The statement created later keeps the transaction and the other one
                        // loses it. With equal creation dates, the statement already in the
                        // dictionary keeps it and the new clone drops it.
                        var correctStatement = statement.CreationDate > value.CreationDate ? statement : value;
                        var statementToUpdate = statement.CreationDate > value.CreationDate ? value : statement;
                        _uniqueTransactions[transaction.UniqueId] = correctStatement;
                        statementToUpdate.Transactions = statementToUpdate.Transactions.Where(t => t.UniqueId != transaction.UniqueId).ToArray();
                    } else
                    {
                        _uniqueTransactions.Add(transaction.UniqueId, statement);
                    }
                    

                }
            }
        }
    }
}
