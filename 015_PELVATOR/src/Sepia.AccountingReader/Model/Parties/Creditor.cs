/*
 * Creditor role of a party, with a free code, customer number, credit line, payment terms, payment
 * methods and a contact person.
 */
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Model.Transactions;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Parties
{
    public class Creditor
    {
        public Creditor(
            string freeCode,
            string ourCustomerNum,
            decimal creditLine,
            PayMethod payMethod
        )
        {
            FreeCode = freeCode;
            OurCustomerNum = ourCustomerNum;
            CreditLine = creditLine;
            // Each creditor gets its own fresh, empty Person, which is filled in through its
            // setters.
            Person = new Person();
            PayMethod = payMethod;
            // PayMethods starts as a one-element list holding the same instance as PayMethod. A
            // null payMethod still gives a list with one null entry.
            PayMethods = new List<PayMethod> { payMethod };
        }

        public string FreeCode { get; }
        public string OurCustomerNum { get; }
        public decimal CreditLine { get; }

        public Account Account { get; set; }
        public PayTerm PayTerm { get; set; }
        public PayMethod PayMethod { get; }
        public List<PayMethod> PayMethods { get; }
        public Person Person { get; }
    }
}
