/*
 * Value object pairing a numeric payment method Id with an Account, both fixed at construction.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Invoices
{
    public class PaymentMethod : ValueObject
    {
        public PaymentMethod(int id, Account account)
        {
            Id = id;
            Account = account;
        }

        public int Id { get; }
        public Account Account { get; }
    }
}
