/*
 * Matches a source posting to one target posting in a list owned by the caller, and removes the
 * winner from that list so repeated calls consume targets. FindExactTargetPosting accepts only a
 * unique exact match. FindTargetPosting first runs the rule chain over individual postings, then
 * over one netted posting per transaction; on a transaction match it removes every posting of that
 * transaction. Candidate order matters, because rules stop at the first later-dated target and a
 * tie goes to the earliest remaining candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.TargetSelection
{
    public class TargetPostingSelector : ITargetPostingSelector
    {
        private ISelectionRulesFactory _factory;

        public TargetPostingSelector(ISelectionRulesFactory factory)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public ITargetPosting FindExactTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            // The copy lets Apply iterate a snapshot while Return changes the caller's list; zero
            // matches and several matches both give null.
            var allTargetPostings = targetPostings.ToList();
            var exactTargetPostings = _factory.GetExactRule().Apply(allTargetPostings, sourcePosting).ToList();

            if (exactTargetPostings.Count == 1)
                return Return(exactTargetPostings[0], targetPostings);

            return null;
        }

        public ITargetPosting FindTargetPosting(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            var posting = FindWithRules(targetPostings, sourcePosting);
            if (posting != null)
                return posting;

            // No single posting matched, so the postings are grouped by transaction and matched
            // again as netted totals.
            var transactions = CheckTransactions(targetPostings);
            posting = FindWithRules(transactions.Select(t => t.GetCombinedPosting()).ToList(), sourcePosting);
            if (posting != null)
            {
                // Return removed only the combined posting from the temporary list, so the
                // transaction's real postings are removed here; Single holds because grouping
                // gives exactly one transaction per id.
                var transaction = transactions.Single(t => t.Id == posting.TransactionId);

                foreach (var transactionPosting in transaction.Postings)
                    targetPostings.Remove(transactionPosting);

                return posting;
            }
            return null;
        }

        /// <summary>
        /// Narrows candidates rule by rule: a mandatory rule with no matches ends the search, a
        /// single match wins, several matches replace the candidate set, and an optional rule with
        /// none keeps the set unchanged. For example, three postings pass the general rule, two
        /// share the account, none has the VAT code and one has the text, so that one is returned.
        /// </summary>
        private ITargetPosting FindWithRules(IList<ITargetPosting> targetPostings, ISourcePosting sourcePosting)
        {
            //applicera regler i ordnign på targetPosting
            IList<ITargetPosting> targetPostingsFiltered = null;
            foreach (var rule in _factory.GetRules())
            {
                if (targetPostingsFiltered == null)
                    targetPostingsFiltered = targetPostings.ToList();

                var postings = rule.Apply(targetPostingsFiltered, sourcePosting).ToList();
                if (rule.IsManadatory && postings.Count == 0)
                    return null;

                if (postings.Count == 1)
                    return Return(postings[0], targetPostings);

                if (postings.Count > 1)
                    targetPostingsFiltered = postings;
            }

            // The filtered list is created only inside the loop, so this relies on at least one
            // rule. After the mandatory first rule only non-empty sets replace it, and the
            // earliest remaining candidate breaks the tie.
            if (targetPostingsFiltered.Count > 0)
                return Return(targetPostingsFiltered[0], targetPostings);

            return null;
        }

        /// <summary>
        /// Groups postings by TransactionId in order of first appearance; the dictionary and the
        /// Transaction share one list instance, so later postings are appended to both.
        /// </summary>
        private List<Transaction> CheckTransactions(IList<ITargetPosting> targetPostings)
        {
            var transactions = new List<Transaction>();
            var dictTransactions = new Dictionary<Guid, List<ITargetPosting>>();
            foreach (var targetPosting in targetPostings)
            {
                if (dictTransactions.TryGetValue(targetPosting.TransactionId, out var postings))
                    postings.Add(targetPosting);
                else
                {
                    postings = new List<ITargetPosting> { targetPosting };
                    dictTransactions[targetPosting.TransactionId] = postings;
                    transactions.Add(new Transaction(targetPosting.TransactionId) { Postings = postings });
                }
            }
            return transactions;
        }

        /// <summary>
        /// Removing the chosen posting from the list passed in keeps it from being matched again.
        /// </summary>
        private ITargetPosting Return(ITargetPosting posting, IList<ITargetPosting> targetPostings)
        {
            targetPostings.Remove(posting);
            return posting;
        }

        class Transaction
        {
            public Guid Id { get; }
            public List<ITargetPosting> Postings { get; set; } = new List<ITargetPosting>();

            public Transaction(Guid id)
            {
                Id = id;
            }

            /// <summary>
            /// Builds a synthetic posting marked IsCombined from the net of the transaction's
            /// postings; AccountValidationRule raises no account errors for such postings.
            /// </summary>
            public ITargetPosting GetCombinedPosting()
            {
                TargetPosting resultPosting = new TargetPosting { IsCombined = true };

                string accountCode = null;
                decimal difference = 0;
                decimal? fcDifference = null;

                foreach (var posting in Postings)
                {
                    // The first non-empty account code is kept, and any later posting replaces it
                    // with the placeholder, so a transaction with one posting keeps its own code.
                    accountCode = string.IsNullOrEmpty(accountCode) ? posting.AccountCode : "Div.";
                    // Debits add and credits subtract: a debit of 500 and a credit of 200 net to
                    // 300, which gives Amount 300 and IsDebit true.
                    difference += posting.IsDebit ? posting.Amount : -posting.Amount;

                    // FcAmount on the result is set only when at least one posting carried a
                    // non-zero foreign amount.
                    if (posting.FcAmount != 0)
                    {
                        if (!fcDifference.HasValue)
                            fcDifference = 0;

                        fcDifference += (posting.IsDebit ? posting.FcAmount : -posting.FcAmount);
                    }

                    // Header fields come from the last posting, while the text comes from the
                    // first posting that has non-empty text.
                    resultPosting.TransactionId = posting.TransactionId;
                    resultPosting.DocNum = posting.DocNum;
                    resultPosting.CurrencyCode = posting.CurrencyCode;
                    resultPosting.Date = posting.Date;
                    if (string.IsNullOrEmpty(resultPosting.Text))
                        resultPosting.Text = posting.Text;
                    resultPosting.IsKeyCurrency = posting.IsKeyCurrency;
                    resultPosting.ExchangeRate = posting.ExchangeRate;
                }

                resultPosting.AccountCode = accountCode;
                resultPosting.Amount = Math.Abs(difference);

                if (fcDifference.HasValue)
                    resultPosting.FcAmount = Math.Abs(fcDifference.Value);

                // A net of zero counts as a debit with Amount 0.
                resultPosting.IsDebit = difference >= 0;

                return resultPosting;
            }
        }
    }
}
