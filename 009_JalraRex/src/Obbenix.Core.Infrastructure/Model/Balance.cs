/*
 * Per fiscal year and account row with debit and credit amounts, FC amounts and integer counters.
 */
namespace Obbenix.Core.Infrastructure.Model
{
    public class Balance
    {
        public int BalanceID { get; set; }
        public int FiscalYearFID { get; set; }
        public int AccountFID { get; set; }
        public decimal AmountDebit { get; set; }
        public decimal AmountCredit { get; set; }
        public decimal ResultCFDebitAmount { get; set; }
        public decimal ResultCFCreditAmount { get; set; }
        public decimal AmountDebitFC { get; set; }
        public decimal AmountCreditFC { get; set; }
        public int NumDebit { get; set; }
        public int NumCredit { get; set; }
    }
}
