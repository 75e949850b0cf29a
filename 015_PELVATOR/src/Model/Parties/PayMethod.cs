/*
 * Payment method record with a name, payslip code, pay type number and account number. Bank,
 * Account and BankAccount are left null by the constructor and are linked afterwards by
 * assignment. Creditor and Debtor each hold one as their primary method.
 */
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Model.Parties
{
    public class PayMethod
    {
        public PayMethod(
            string name,
            string payslipCode,
            int payType,
            string accountNum)
        {
            Name = name;
            PayslipCode = payslipCode;
            PayType = payType;
            AccountNum = accountNum;
        }

        public string Name { get; }
        public string PayslipCode { get; }
        public int PayType { get; set; }
        public string AccountNum { get; set; }

        public Bank Bank { get; set; }
        public Account Account { get; set; }
        public BankAccount BankAccount { get; set; }
    }
}
