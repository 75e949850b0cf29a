/*
 * Defines two COM dispatch contracts: a currency with its accounts and rates, and a dated rate
 * entry that points back to its currency through CurrencyFID. The currency's DailyRates list can
 * only be read through COM.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("B8386BC4-2D66-4C0B-9D0F-5F42752B1409")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICurrency
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        int AccountFID { get; set; }

        [DispId(2)]
        string IsoCode { get; set; }

        [DispId(3)]
        string Name { get; set; }

        [DispId(4)]
        string Symbol { get; set; }

        /// <summary>
        /// Rate and Unit are marshalled as CURRENCY, a 64-bit integer scaled by 10,000, which gives
        /// four decimal places and a range of about plus or minus 922 trillion.
        /// </summary>
        [DispId(5)]
        decimal Rate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(6)]
        decimal Unit { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        /// <summary>
        /// The account code properties have getters only, so COM callers write the matching FIDs
        /// and read the codes back.
        /// </summary>
        [DispId(7)]
        string AccountCode { get; }

        [DispId(8)]
        int ProfitAccountFID { get; set; }

        [DispId(9)]
        int LossAccountFID { get; set; }

        [DispId(10)]
        string ProfitAccountCode { get; }

        [DispId(11)]
        string LossAccountCode { get; }

        [DispId(12)]
        IList DailyRates { get; }

        /// <summary>
        /// Reset sits at DispId 100, apart from the property numbers, so new properties can take
        /// numbers from 13 upward without a clash.
        /// </summary>
        [DispId(100)]
        void Reset();
    }

    [ComVisible(true)]
    [Guid("CE362B26-04E4-4D0E-927F-228C6E235132")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICurrencyRate
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        int CurrencyFID { get; set; }

        [DispId(2)]
        decimal Rate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(3)]
        DateTime DateFrom { get; set; }

        [DispId(100)]
        void Reset();
    }
}
