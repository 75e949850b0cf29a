/*
 * Groups bank statements into merged ones. Statements are sorted by start date, end date and
 * creation date, then cloned one by one. Each clone is folded into the previous result when both
 * start on the same date, or when its opening balance equals the previous closing balance;
 * otherwise it opens a new result entry. A dictionary of transaction unique ids, shared with Clone
 * and Merge, keeps each id in only one statement.
 */
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class StatementMerger : IStatementMerger
    {
        public IEnumerable<CamtStatement> Merge(IEnumerable<CamtStatement> statements)
        {
            // The CreationDate tie-break fixes the order of statements that share both dates, so
            // which one opens a group and which duplicate transactions survive does not vary.
            var sorted = statements
                .OrderBy(s => s.DateFrom)
                .ThenBy(s => s.DateUntil)
                .ThenBy(s => s.CreationDate); // just to make sure that primary sorting would not change randomly
            CamtStatement lastStatement = null;

            List<CamtStatement> result = new List<CamtStatement>();
            foreach (var statement in sorted)
            {
                if (lastStatement == null)
                {
                    // first statement
                    lastStatement = this.Clone(statement);
                    // The list holds the same object as lastStatement, so later merges into
                    // lastStatement update this returned entry in place.
                    result.Add(lastStatement);
                }
                else if (statement.DateFrom == lastStatement.DateFrom ||
                    (statement.BalanceFrom == lastStatement.BalanceUntil))
                {
                    // if statements start from same date or last statement from the begining of this one then they should be merged
                    this.Merge(this.Clone(statement), lastStatement);
                }
                else
                {
                    // we should create new statement
                    lastStatement = this.Clone(statement);
                    result.Add(lastStatement);
                }
            }

            return result;
        }

        /// <summary>
        /// Extends target with source's CreationDate, DateUntil and BalanceUntil, and appends
        /// source's transactions after target's. For example, A (1–15 Jan, closing 100) followed by
        /// B (16–31 Jan, opening 100) becomes one statement for 1–31 Jan with B's closing balance.
        /// </summary>
        private void Merge(CamtStatement source, CamtStatement target)
        {
            // Ids that Clone registered to the discarded clone are re-pointed to target. ToArray
            // takes a snapshot of the keys, so the dictionary can be written inside the loop.
            foreach (var uniqueId in this._uniqueTransactions.Where(u => u.Value == source).Select(u => u.Key).ToArray())
            {
                this._uniqueTransactions[uniqueId] = target;
            }

            target.CreationDate = source.CreationDate;
            target.DateUntil = source.DateUntil;
            target.BalanceUntil = source.BalanceUntil;
            if (target.Transactions == null)
            {
                target.Transactions = source.Transactions;
            }
            else if (source.Transactions != null)
            {
                target.Transactions = target.Transactions.Concat(source.Transactions).ToArray();
            }
        }

        /// <summary>
        /// Lives as long as the instance, so ids seen in an earlier Merge call still count as
        /// duplicates in later calls.
        /// </summary>
        private Dictionary<string, CamtStatement> _uniqueTransactions = new Dictionary<string, CamtStatement>();

        /// <summary>
        /// Shallow copy: the Transactions array stays shared with the input until a filter or
        /// concat replaces it.
        /// </summary>
        private CamtStatement Clone(CamtStatement source)
        {
            var result = new CamtStatement
            {
                AccountNumber = source.AccountNumber,
                BalanceFrom = source.BalanceFrom,
                CreationDate = source.CreationDate,
                BalanceUntil = source.BalanceUntil,
                DateFrom = source.DateFrom,
                DateUntil = source.DateUntil,
                IBAN = source.IBAN,
                Transactions = source.Transactions,
            };
            this.CheckStatementTransactions(result);
            return result;
        }

        private void CheckStatementTransactions(CamtStatement statement)
        {
            if (statement.Transactions == null)
            {
                return;
            }

            foreach(CamtTransaction transaction in statement.Transactions)
            {
                if(!string.IsNullOrWhiteSpace(transaction.UniqueId))
                {
                    if (this._uniqueTransactions.TryGetValue(transaction.UniqueId, out CamtStatement existingStatement))
                    {
                        // The copy in the statement with the later CreationDate is kept. On a tie,
                        // the statement already recorded keeps it and the new one drops it.
                        CamtStatement olderStatement = statement.CreationDate > existingStatement.CreationDate ? statement : existingStatement;
                        CamtStatement youngerStatement = statement.CreationDate > existingStatement.CreationDate ? existingStatement : statement;

                        this._uniqueTransactions[transaction.UniqueId] = olderStatement;
                        // Reassigning here does not disturb the running foreach, which iterates
                        // the array that was read when the loop started.
                        youngerStatement.Transactions = youngerStatement.Transactions.Where(t => t.UniqueId != transaction.UniqueId).ToArray();
                    }
                    else
                    {
                        this._uniqueTransactions.Add(transaction.UniqueId, statement);
                    }
                }
            }
        }
    }

}
