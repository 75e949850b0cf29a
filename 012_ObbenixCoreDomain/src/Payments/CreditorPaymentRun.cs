/*
 * Payment run variant reporting PersonRole.Creditor; PaymentRun.Create returns it for every role
 * other than debtor.
 */
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    public class CreditorPaymentRun : PaymentRun
    {
        public CreditorPaymentRun(BankAccount bankAccount)
            : base(bankAccount)
        {
        }

        public override PersonRole PersonRole => PersonRole.Creditor;
    }
}
