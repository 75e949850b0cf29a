/*
 * Exposes to COM, through late-bound IDispatch calls, a report filter that extends IReportFilter
 * with a date range and a details flag.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// COM clients locate this interface by its GUID, so changing the GUID breaks existing callers.
    /// </summary>
    [Guid("D32CEE43-E530-4A63-8B8B-78499A4A7BB6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVATControlReportFilter : IReportFilter
    {
        [DispId(1)]
        DateTime DateFrom { get; set; }
        [DispId(2)]
        DateTime DateUntil { get; set; }

        [DispId(3)]
        bool WithDetails { get; set; }
    }
}
