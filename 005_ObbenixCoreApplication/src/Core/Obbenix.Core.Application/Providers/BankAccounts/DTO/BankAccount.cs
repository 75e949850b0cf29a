/*
 * Bank account details that are fixed at construction, because every setter is private. The linked
 * Account supplies the currency and code used in CAMT parsing. IsKeyCurrency flags whether the
 * account uses the key currency.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Providers.BankAccounts.DTO
{
    public class BankAccount
    {
        public BankAccount(int id, string name,string accountNum, string Iban, string AltIban, Account account, bool isKeyCurrency)
        {
            Id = id;
            Name = name;
            AccountNum = accountNum;
            IBAN = Iban;
            // The parameter has the same name as the property, so the this qualifier is needed
            // here to assign the property rather than the parameter itself.
            this.AltIban = AltIban;
            Account = account;
            IsKeyCurrency = isKeyCurrency;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string AccountNum { get; private set; }
        public string IBAN { get; private set; }
        public string AltIban { get; private set; }
        public Account Account { get; private set; }
        public bool IsKeyCurrency { get; private set; }

    }
}
