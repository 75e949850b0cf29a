/*
 * Exposes to COM, through late-bound IDispatch calls, a report filter that extends IReportFilter.
 * Its eleven properties hold a date range, four flags, two integer offsets, a currency identifier
 * with an exchange rate, and a creator text.
 */
using System;

namespace DradaVel
{
    [System.Runtime.InteropServices.Guid("B427E805-367B-493A-9356-374B8FB63318")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVATOfficialReportFilter : IReportFilter
    {
        /// <summary>
        /// IDispatch callers can bind to members by these DispId numbers, so keep each number
        /// stable and unique within this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        DateTime DateFrom { get; set; }
        [System.Runtime.InteropServices.DispId(2)]
        DateTime DateUntil { get; set; }

        [System.Runtime.InteropServices.DispId(3)]
        bool EmptyBlank { get; set; }

        [System.Runtime.InteropServices.DispId(4)]
        bool IsReconciliation { get; set; }

        [System.Runtime.InteropServices.DispId(5)]
        bool IsRatePreprinted { get; set; }

        [System.Runtime.InteropServices.DispId(6)]
        bool DeductPreviousReports { get; set; }

        /// <summary>
        /// The offsets are plain ints, and the interface sets no unit or range for them.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        int OffsetTop { get; set; }

        [System.Runtime.InteropServices.DispId(8)]
        int OffsetLeft { get; set; }

        [System.Runtime.InteropServices.DispId(9)]
        int CurrencyFID { get; set; }

        [System.Runtime.InteropServices.DispId(10)]
        decimal ExchangeRate { get; set; }

        [System.Runtime.InteropServices.DispId(11)]
        string CreatorDetails { get; set; }
    }
}
