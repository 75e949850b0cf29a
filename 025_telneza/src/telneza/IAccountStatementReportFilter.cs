/*
 * Adds a single flag to the account statement filter at dispatch ID 12, so it follows the
 * inherited members.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("f0983f33-db74-49ef-81dc-efff8c121b11")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementReportFilter : IAccountStatementBaseReportFilter
    {
        [DispId(12)] bool IncludeCCPostings { get; set; }
    }
}
