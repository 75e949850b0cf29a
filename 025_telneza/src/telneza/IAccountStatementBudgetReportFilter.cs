/*
 * Extends the account statement filter with a budget reference at dispatch ID 12, the first number
 * after the inherited IDs.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("2C9F9860-6B8A-4F5B-9642-7DDA82260060")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementBudgetReportFilter : IAccountStatementBaseReportFilter
    {
        [DispId(12)] int BudgetFID { get; set; }
    }
}
