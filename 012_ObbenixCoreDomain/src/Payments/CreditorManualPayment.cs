/*
 * Manual payment variant whose role is always PersonRole.Creditor; ManualPayment.Create returns it
 * for every role other than debtor.
 */
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    class CreditorManualPayment : ManualPayment
    {
        public CreditorManualPayment(Account account)
            : base(account)
        {
        }

        public override PersonRole PersonRole => PersonRole.Creditor;

    }
}
