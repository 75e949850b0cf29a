/*
 * Declares read-only FiscalYearFID and AccTypeFID integers with decimal debit and credit change
 * amounts.
 */
namespace JalraRex
{
    internal interface IData
    {
        int FiscalYearFID { get; }
        int AccTypeFID { get; }

        decimal ChangedAmountDebit { get; }
        decimal ChangedAmountCredit { get; }
    }
}
