/*
 * Exposes a creditor record to COM clients through IDispatch. It carries integer FID references,
 * flags and a credit line, and offers a person object and a pay-method list that can only be read.
 * Callers bind to the fixed DispIds below, so those numbers must not change.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("372B2FDE-B325-4DFD-A0B7-883BC91F728F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICreditor
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        int PartyFID { get; set; }

        [DispId(2)]
        int AccountFID { get; set; }

        [DispId(3)]
        int PayMethodFID { get; set; }

        [DispId(4)]
        int PayTermFID { get; set; }

        [DispId(5)]
        string FreeCode { get; set; }

        [DispId(6)]
        string OurCustomerNum { get; set; }

        [DispId(7)]
        bool IsInactiv { get; set; }

        /// <summary>
        /// CreditLine crosses the COM boundary as CURRENCY, a 64-bit integer scaled by 10,000, so
        /// only four decimal places survive.
        /// </summary>
        [DispId(8)]
        decimal CreditLine { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(9)]
        IPerson Person { get; }

        [DispId(10)]
        IList PayMethods { get; }

        [DispId(100)]
        void Reset();
    }
}
