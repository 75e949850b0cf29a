/*
 * Debtor role of a party, with a credit line, reminder flags, payment terms and payment methods,
 * plus an empty contact Person to be filled in later.
 */
using Obbenix.Core.Migration.Model.Coas;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Parties
{
    public class Debtor
    {
        public Debtor(string freeCode, decimal creditLine, bool noReminders, bool noRemindersFee, PayMethod payMethod)
        {
            CreditLine = creditLine;
            NoReminders = noReminders;
            NoRemindersFee = noRemindersFee;
            FreeCode = freeCode;
            Person = new Person();
            PayMethod = payMethod;
            // The list starts with the constructor's PayMethod as its only entry, as the same
            // instance, even when that argument is null.
            PayMethods = new List<PayMethod> { payMethod };
        }

        public string FreeCode { get; }
        public decimal CreditLine { get; }
        public bool NoReminders { get; }
        public bool NoRemindersFee { get; }

        public Account Account { get; set; }
        public PayTerm PayTerm { get; set; }
        public PayMethod PayMethod { get; }
        public List<PayMethod> PayMethods { get; }
        public Person Person { get; }
    }
}
