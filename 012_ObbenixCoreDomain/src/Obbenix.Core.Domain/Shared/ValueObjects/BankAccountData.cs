/*
 * Holds an IBAN, an account number and account data, all assigned by the constructor without null
 * checks.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class BankAccountData
    {
        public BankAccountData(string iban, string accountNumber, AccountData account)
        {
            IBAN = iban;
            AccountNumber = accountNumber;
            Account = account;
        }

        /// <summary>
        /// Unlike the other two properties, the IBAN has a public setter, so it can change after
        /// construction.
        /// </summary>
        public string IBAN { get; set; }
        public string AccountNumber { get; private set; }
        public AccountData Account { get; private set; }
    }
}
