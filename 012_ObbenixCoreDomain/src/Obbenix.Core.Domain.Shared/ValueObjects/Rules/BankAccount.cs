/*
 * Pairs an IBAN and an account number with an Account. IBAN can be reassigned from outside, while
 * AccountNumber and Account change only inside the class.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class BankAccount
    {
        public BankAccount(string iban, string accountNumber, Account account)
        {
            IBAN = iban;
            AccountNumber = accountNumber;
            Account = account;
        }

        public string IBAN { get; set; }

        public string AccountNumber { get; private set; }

        public Account Account { get; private set; }
    }
}
