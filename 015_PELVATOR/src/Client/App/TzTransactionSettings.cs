/*
 * Holds options for the transaction form: whether money transactions use debit/credit captions,
 * two invoice-number swap flags, visibility and tab-stop flags for several fields, and the form's
 * screen location.
 */
namespace PelvaTor
{
    using System.Drawing;

    using PelriDor;
    using IxtaVik;

    [TzConfigClass]
    public class TzTransactionSettings
    {
        /// <summary>
        /// Only this flag starts true; every other boolean here defaults to false.
        /// </summary>
        public bool captionsDebitCreditInMoneyTransactions = true;
        public bool swapCreditorInvoiceNumbers;
        public bool swapDebtorInvoiceNumbers;
        public bool costCenterVisible;
        public bool costCenterTabStop;
        public bool freeVisible;
        public bool freeTabStop;
        public bool vatTabStop;
        public bool payslipCodeVisible;
        public bool payslipCodeTabStop;
        public bool showFormTransactionAccounts;
        public Point transactionFormLocation = new Point(100, 100);
    }
}
