/*
 * Immutable record of one payment run: its value date, printed and sent flags, the bank account
 * used, and the Payment it carries out. All values are fixed by the constructor and have no
 * setters.
 */
using Obbenix.Core.Migration.Model.Parties;
using System;

namespace Obbenix.Core.Migration.Model.Transactions
{
    public class PaymentRun
    {
        public PaymentRun(DateTime valueDate, bool isPrinted, bool isSent, BankAccount bankAccount, Payment payment)
        {
            ValueDate = valueDate;
            this.isPrinted = isPrinted;
            this.isSent = isSent;
            BankAccount = bankAccount;
            Payment = payment;
        }

        public DateTime ValueDate { get; }
        public bool isPrinted { get; }
        public bool isSent { get; }
        public BankAccount BankAccount { get; }
        public Payment Payment { get; }
    }
}
