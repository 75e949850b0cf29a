/*
 * Bank account record whose values, including the linked Account and Bank, are all fixed by the
 * constructor and have no setters. BankAccountType is a plain int and CreditLine a decimal, and
 * both are stored as passed, without checks.
 */
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Model
{
    public class BankAccount
    {
        public BankAccount(string name, int bankAccountType, string accountNum, string iban, string altIban, decimal creditLine, Account account, Bank bank)
        {
            Name = name;
            BankAccountType = bankAccountType;
            AccountNum = accountNum;
            Iban = iban;
            AltIban = altIban;
            CreditLine = creditLine;
            Account = account;
            Bank = bank;
        }
    
        public string Name { get; }
        public int BankAccountType { get; }
        public string AccountNum { get; }
        public string Iban { get; }
        public string AltIban { get; }
        public decimal CreditLine { get; }

        public Account Account { get; }
        public Bank Bank { get; }
    }
}
