using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Transactions
{
    /// <summary>
    /// Einfacher Beleg: ein Betrag von einem Soll- an ein Habenkonto, die MWST auf einer der beiden Seiten
    /// </summary>
    public class SimpleTransaction : Transaction
    {
        public SimpleTransaction()
        {
            DebitAccount = Account.Undefined;
            CreditAccount = Account.Undefined;
            Vat = Vat.Undefined;
            Amount = AccountingAmount.Undefined;
        }

        public override TransactionType Type => TransactionType.Simple;

        public Account DebitAccount { get; private set; }

        public Account CreditAccount { get; private set; }

        public Vat Vat { get; private set; }

        public AccountingSide VatSide { get; private set; }

        /// <summary>
        /// Der Bruttobetrag der Seite mit der MWST
        /// </summary>
        public AccountingAmount Amount { get; private set; }

        public string Text { get; private set; }

        public void SetDebitAccount(Account account)
        {
            DebitAccount = account;
        }

        public void SetCreditAccount(Account account)
        {
            CreditAccount = account;
        }

        public void SetVat(Vat vat, AccountingSide side)
        {
            Vat = vat;
            VatSide = side;
        }

        public void SetAmount(AccountingAmount amount)
        {
            Amount = amount;
        }

        public void SetText(string text)
        {
            Text = text;
        }

        public override IReadOnlyList<Posting> GetPostings()
        {
            // die Seite mit der MWST trägt Netto und MWST, die andere den Bruttobetrag
            var vatAmount = PostingAmount.OfGrossAmount(Amount, Vat);
            var contraAmount = PostingAmount.OfGrossAmount(vatAmount.GrossAmount, Vat.Undefined);
            bool vatOnDebit = Vat == Vat.Undefined || VatSide == AccountingSide.Debit;

            return new List<Posting>
            {
                new Posting(AccountingSide.Debit, DebitAccount, vatOnDebit ? vatAmount : contraAmount, Text),
                new Posting(AccountingSide.Credit, CreditAccount, vatOnDebit ? contraAmount : vatAmount, Text)
            }.AsReadOnly();
        }

        protected override void LoadPostings(IEnumerable<Posting> postings)
        {
            var debit = postings.FirstOrDefault(p => p.Side == AccountingSide.Debit);
            var credit = postings.FirstOrDefault(p => p.Side == AccountingSide.Credit);
            var withVat = postings.FirstOrDefault(p => p.Amount.VatAmount.Vat != Vat.Undefined) ?? debit ?? credit;

            DebitAccount = debit?.Account ?? Account.Undefined;
            CreditAccount = credit?.Account ?? Account.Undefined;
            Text = withVat?.Text;
            if (withVat == null) return;

            SetVat(withVat.Amount.VatAmount.Vat, withVat.Side);
            Amount = withVat.Amount;
        }
    }
}
