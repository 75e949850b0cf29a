/*
 * Defines the filter contract that the account statement reports share. The budget, cost center
 * and plain statement filters extend it, and each adds its own member at dispatch ID 12.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("FE64F23E-1F02-4F14-8CB2-E01B58ECF3D8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountStatementBaseReportFilter : IReportFilter
    {
        [DispId(1)] DateTime DateFrom { get; set; }
        [DispId(2)] DateTime DateUntil { get; set; }
        [DispId(3)] bool NewPagePerAccount { get; set; }
        [DispId(4)] bool IncludeEmptyItem { get; set; }
        [DispId(5)] bool SuppressDetail { get; set; }
        [DispId(6)] bool SuppressInvisible { get; set; }
        [DispId(7)] bool IncludeInactive { get; set; }
        [DispId(8)] bool UseDCPresentation { get; set; }
        /// <summary>
        /// AccCodeFrom and AccCodeTo are plain strings, so any range check between them is left to
        /// the implementer.
        /// </summary>
        [DispId(9)] string AccCodeFrom { get; set; }
        [DispId(10)] string AccCodeTo { get; set; }
        [DispId(11)] int CoaFID { get; set; }
    }
}
