/*
 * COM dispatch contract for a debtor record, with integer FID references, reminder settings, a
 * credit line, and a person and pay-method list that can only be read.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("0431AEE4-8096-4F62-85E9-CBB38564A7C7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDebtor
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
        bool IsInactiv { get; set; }

        [DispId(7)]
        bool NoReminders { get; set; }

        [DispId(8)]
        bool NoRemindersFee { get; set; }

        /// <summary>
        /// CreditLine is marshalled as CURRENCY, so it keeps four decimal places when read or set
        /// from COM.
        /// </summary>
        [DispId(9)]
        decimal CreditLine { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(10)]
        IPerson Person { get; }

        [DispId(11)]
        IList PayMethods { get; }

        /// <summary>
        /// DispIds 0 to 5 match ICreditor, but from 6 on the two interfaces differ, so late-bound
        /// code shared between them must not reuse those numbers.
        /// </summary>
        [DispId(12)]
        int MaxReminderLevel { get; set; }

        [DispId(100)]
        void Reset();
    }
}
