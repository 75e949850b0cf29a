using System.Collections.Generic;
using ATM;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model.Transactions;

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
