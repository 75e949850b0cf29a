using System.Collections.Generic;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Transactions
{
    /// <summary>
    /// Sammelbeleg: beliebig viele Buchungen im Soll und im Haben
    /// </summary>
    public class CompoundTransaction : Transaction
    {
        List<Posting> _postings = new List<Posting>();
        readonly TransactionType _type;

        public CompoundTransaction()
            : this(TransactionType.Compound)
        {
        }

        internal CompoundTransaction(TransactionType type)
        {
            _type = type;
        }

        public override TransactionType Type => _type;

        public void AddPosting(AccountingSide side, Account account, PostingAmount amount, string text)
        {
            _postings.Add(new Posting(side, account, amount, text));
        }

        public override IReadOnlyList<Posting> GetPostings()
        {
            return _postings.AsReadOnly();
        }

        protected override void LoadPostings(IEnumerable<Posting> postings)
        {
            _postings = new List<Posting>(postings);
        }
    }
}
