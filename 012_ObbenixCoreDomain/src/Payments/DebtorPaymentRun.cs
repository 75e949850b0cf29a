/*
 * Payment run variant reporting PersonRole.Debtor, returned by PaymentRun.Create when the role
 * equals Debtor.
 */
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    public class DebtorPaymentRun : PaymentRun
    {
        public DebtorPaymentRun(BankAccount bankAccount)
            : base(bankAccount)
        {
        }

        public override PersonRole PersonRole => PersonRole.Debtor;
    }
}
