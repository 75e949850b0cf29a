/*
 * Immutable record of one payment: its text, person role and transaction type codes, amounts in
 * base and foreign currency, rate, and the party, account and transaction it belongs to.
 * PaymentRun refers to a Payment to describe the run that carries it out.
 */
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Parties;

namespace Obbenix.Core.Migration.Model.Transactions
{
    public class Payment
    {
        public Payment(
            string text,
            int personRole,
            int paymentTransactionType,
            decimal amount,
            decimal fcAmount,
            decimal paymentRate,
            Party party,
            Account account,
            Transaction transaction
        )
        {
            Text = text;
            PersonRole = personRole;
            PaymentTransactionType = paymentTransactionType;
            Amount = amount;
            FcAmount = fcAmount;
            PaymentRate = paymentRate;
            Party = party;
            Account = account;
            Transaction = transaction;
        }

        public string Text { get; }
        public int PersonRole { get; }
        public int PaymentTransactionType { get; }
        /// <summary>
        /// Amount and FcAmount hold the base and foreign currency values. PaymentRate is stored as
        /// given, with no check against their ratio.
        /// </summary>
        public decimal Amount { get; }
        public decimal FcAmount { get; }
        public decimal PaymentRate { get; }
        public Party Party { get; }
        public Account Account { get; }
        public Transaction Transaction { get; }
    }
}
