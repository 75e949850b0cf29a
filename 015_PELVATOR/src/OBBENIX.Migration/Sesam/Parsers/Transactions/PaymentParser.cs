using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ATM;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Transactions;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Transactions
{
    public class PaymentParser
    {
        private BankAccountParser _bankAccountParser;
        private IView _view;
        private IList<Payment> _payments = new List<Payment>();
        private IList<PaymentRun> _paymenRuns = new List<PaymentRun>();

        public PaymentParser(BankAccountParser bankAccountParser, IView view)
        {
            _bankAccountParser = bankAccountParser;
            _view = view;
        }

        /// <summary>
        /// Liest die Zahlung eines Zahlungsbelegs (eine Buchung auf einen offenen Posten, nicht die erste): Partei und Rolle
        /// aus der Rechnung, Betrag aus den Buchungen auf den offenen Posten, das Geldkonto aus der Gegenseite (das Konto eines
        /// Bankkontos, sonst das Gegenkonto). Sesam-Buchungen tragen keinen Zahlungslauf: die Zahlung ist eine manuelle.
        /// </summary>
        public void Parse(Transaction transaction, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var invoicePostings = transaction.Postings.Where(p => p.Invoice != null && p.PostingType == (int)TzPostingType.Payment).ToList();
            if (invoicePostings.Count == 0)
                return;

            var invoice = invoicePostings[0].Invoice;
            var amount = invoicePostings.Sum(p => p.Amount);
            var fcAmount = invoicePostings.Sum(p => p.FcAmount);

            // Geldkonto: die Buchung ohne offenen Posten, deren Konto zu einem Bankkonto gehört; sonst das Gegenkonto
            var moneyPosting = transaction.Postings.FirstOrDefault(p => p.Invoice == null && p.Account != null && _bankAccountParser.Get(p.Account) != null);
            var account = moneyPosting != null
                ? moneyPosting.Account
                : invoicePostings[0].ContraAccount ?? transaction.Postings.Where(p => p.Invoice == null).Select(p => p.Account).FirstOrDefault(a => a != null);
            if (account == null)
            {
                _view.ShowWarning(TzLocalization.Localize("ID_SAGE_MIGRATOR"), string.Format("{0}: {1}", transaction.DocNum, invoice.FreeInvoiceNum));
                return;
            }

            _payments.Add(new Payment(invoicePostings[0].Text, invoice.PersonRole, (int)TzPaymentTransactionType.Manual, amount, fcAmount,
                TzFormat.CalcRate(amount, fcAmount), invoice.Party, account, transaction));
        }

        public IEnumerable<Payment> GetPayments()
        {
            return _payments;
        }

        public IEnumerable<PaymentRun> GetPaymentRuns()
        {
            return _paymenRuns;
        }
    }
}
