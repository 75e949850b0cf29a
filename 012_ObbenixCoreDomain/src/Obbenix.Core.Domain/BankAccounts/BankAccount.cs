/*
 * Bank account aggregate keyed by an integer Id. Its properties have private setters, so a
 * populated instance comes only from the static Load factory.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.BankAccounts
{
    public class BankAccount : IAggregateRoot<int>
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public string AccountNum { get; private set; }
        public string IBAN { get; private set; }
        public Account Account { get; private set; }

        /// <summary>
        /// Copies each argument into the matching property without any validation; the Iban
        /// parameter fills the IBAN property.
        /// </summary>
        public static BankAccount Load(int id, string name, string accountNum, string Iban, Account account)
        {
            return new BankAccount
                                {
                                    Id = id,
                                    Name = name,
                                    AccountNum = accountNum,
                                    IBAN = Iban,
                                    Account = account
                                };
        }
    }
}
