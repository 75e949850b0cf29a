/*
 * Manual payment variant reporting PersonRole.Debtor, returned by ManualPayment.Create when the
 * role equals Debtor.
 */
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    class DebtorManualPayment : ManualPayment
    {
        public DebtorManualPayment(Account account)
            : base(account)
        {
        }

        public override PersonRole PersonRole => PersonRole.Debtor;
    }
}
