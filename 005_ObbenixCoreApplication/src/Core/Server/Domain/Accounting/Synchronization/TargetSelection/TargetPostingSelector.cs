/*
 * Finds the target posting that matches a source posting and removes it from the caller's list, so
 * the same target cannot be matched twice across calls. The rules from the factory run in order
 * over the candidates, each narrowing the set. If that finds nothing, the postings are grouped by
 * transaction id into combined postings whose amounts are netted, and the same rules run again
 * over those. A match on a combined posting removes every member of that transaction from the
 * caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Server.Domain.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.TargetSelection
{
    /// <summary>
    ///     Определяет целевую проводку для выбранных правил.
    /// </summary>
    public class TargetPostingSelector : ITargetPostingSelector
    {
        private ISelectionRulesFactory _factory;
        private System.Collections.Generic.List<Transaction> _transactions;
        private class Transaction
        {
            public Guid Id { get; private set; }
            public List<ITargetPosting> Postings { get; set; } = new List<ITargetPosting>();
            public Transaction(Guid id)
            {
                Id = id;
            }

            /// <summary>
            /// Nets the member postings into one: debits add and credits subtract, so debit 100
            /// plus credit 30 gives Amount 70 as a debit, while debit 30 plus credit 100 gives
            /// Amount 70 as a credit; a zero balance counts as debit. The account is the first
            /// non-empty code, and any posting after that turns it into "Div.", even when the codes
            /// are equal. Id, document number, currency and date come from the last posting.
            /// </summary>
            public ITargetPosting GetCombinedPosting()
            {
                var transaction = new TargetPosting { IsCombined = true };
                string account = null;
                decimal balance = 0;
                foreach (var posting in Postings)
                {
                    account = string.IsNullOrEmpty(account) ? posting.AccountCode : "Div.";
                    balance += posting.IsDebit ? posting.Amount : -posting.Amount;
                    transaction.TransactionId = posting.TransactionId;
                    transaction.DocNum = posting.DocNum;
                    transaction.CurrencyCode = posting.CurrencyCode;
                    transaction.Date = posting.Date;
                }
                transaction.AccountCode = account;
                transaction.Amount = Math.Abs(balance);
                transaction.IsDebit = balance >= 0;
                return transaction;
            }
        }
        /// <summary>
        ///     Создает экземпляр класса <see cref="TargetPostingSelector" />.
        /// </summary>
        /// <param name="factory">Фабрика объектов фильтрации.</param>
        public TargetPostingSelector(ISelectionRulesFactory factory)
        {
            _factory = factory ?? throw new System.ArgumentNullException(nameof(factory));
        }

        /// <inheritdoc />
        public ITargetPosting FindTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            var posting = FindWithRules(targetPostings, sourcePosting);
            if (posting != null)
            {
                return posting;
            }

            // CheckTransactions only builds the grouping when the field is null, so clearing it
            // here makes the grouping reflect the list as earlier calls have left it.
            _transactions = null;
            CheckTransactions(targetPostings);

            // The combined postings live in a temporary list, so the removal done inside
            // FindWithRules does not touch the caller's list; that happens below.
            posting = FindWithRules(_transactions.Select(t => t.GetCombinedPosting()).ToList(), sourcePosting);

            if (posting != null)
            {
                // The combined posting carries the id shared by its group, and each id has exactly
                // one Transaction, so Single finds one.
                var transaction = _transactions.Single(t => t.Id == posting.TransactionId);
                _transactions.Remove(transaction);
                foreach (var item in transaction.Postings)
                {
                    targetPostings.Remove(item);
                }
                return posting;
            }

            return null;
        }

        /// <summary>
        /// Each rule's result becomes the new candidate set only when it has several entries. An
        /// empty result ends the search for a mandatory rule and is ignored otherwise. A single
        /// entry is returned at once. If the rules yield 3, then 0, then 2, then 0 candidates, the
        /// first of those 2 is returned.
        /// </summary>
        private ITargetPosting FindWithRules(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            IList<ITargetPosting> selectedPostings = null;
            foreach (var rule in _factory.GetRules())
            {
                if (selectedPostings == null)
                {
                    // Rules work on a copy, leaving the passed list whole for the removal in
                    // Return.
                    selectedPostings = targetPostings.ToList();
                }

                var posting = rule.Apply(selectedPostings, sourcePosting).ToList();
                if (rule.IsManadatory && posting.Count == 0)
                {
                    return null;
                }

                if (posting.Count == 1)
                {
                    return Return(posting[0], targetPostings);
                }

                if (posting.Count > 1)
                {
                    selectedPostings = posting;
                }
            }

            if (selectedPostings.Count > 0)
            {
                return Return(selectedPostings[0], targetPostings);
            }

            return null;
        }

        /// <summary>
        /// Groups postings by transaction id in the order each id is first seen; the Transaction
        /// and the dictionary share one list, so later postings added through the dictionary also
        /// appear in the Transaction.
        /// </summary>
        private void CheckTransactions(IList<ITargetPosting> targetPostings)
        {
            if (_transactions == null)
            {
                _transactions = new List<Transaction>();
                var transactions = new Dictionary<Guid, List<ITargetPosting>>();
                foreach (var posting in targetPostings)
                {
                    if (transactions.TryGetValue(posting.TransactionId, out var list))
                    {
                        list.Add(posting);
                    }
                    else
                    {
                        list = new List<ITargetPosting> { posting };
                        transactions[posting.TransactionId] = list;
                        _transactions.Add(new Transaction(posting.TransactionId) { Postings = list });
                    }
                }
            }
        }

        /// <summary>
        /// Removing the chosen posting keeps later calls from selecting it again.
        /// </summary>
        private ITargetPosting Return(ITargetPosting posting, IList<ITargetPosting> targetPostings)
        {
            targetPostings.Remove(posting);
            return posting;
        }
    }
}
