/*
 * Extends the account statement filter with a cost center code at dispatch ID 12, right after the
 * inherited IDs 1 through 11.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("B4C4D1CB-12AF-4CF4-8B96-3CAA321E6B02")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementCostCenterReportFilter : IAccountStatementBaseReportFilter
    {
        [DispId(12)] string CostCenterCode { get; set; }
    }
}
