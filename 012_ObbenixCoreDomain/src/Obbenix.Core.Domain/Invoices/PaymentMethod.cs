using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Invoices
{
    public class PaymentMethod : ValueObject
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="id">Die ID der Zahlungsmethode</param>
        /// <param name="account">Das korrespondierende Konto (i.d.R. also ein Zahlungsmittel Konto).</param>
        public PaymentMethod(int id, Account account)
        {
            Id = id;
            Account = account;
        }

        public int Id { get; }

        public Account Account { get; }

    }
}
