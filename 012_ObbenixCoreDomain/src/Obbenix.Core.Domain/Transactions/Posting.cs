using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Transactions
{
    public class Posting : ValueObject
    {
        public Posting(AccountingSide side, Account account, PostingAmount amount, string text)
        {
            Side = side;
            Account = account;
            Amount = amount;
            Text = text;
        }

        /// <summary>
        /// Soll oder Haben
        /// </summary>
        public AccountingSide Side { get; }

        /// <summary>
        /// Das angesprochene Konto
        /// </summary>
        public Account Account { get; }

        /// <summary>
        /// Der Betrag mit der MWST (die MWST geht auf das MWST-Konto, auf derselben Seite)
        /// </summary>
        public PostingAmount Amount { get; }

        /// <summary>
        /// Der Buchungstext
        /// </summary>
        public string Text { get; }
    }
}
