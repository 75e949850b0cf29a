/*
 * Defines a payment term detail that holds its PayTermFID reference, a WithinDays count and a
 * Discount.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("8A10624B-BB1B-482B-8AE3-74D5928447D0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayTermDetail
    {
        [DispId(0)]
        int ID
        {
            get; set;
        }
        [DispId(1)]
        int PayTermFID
        {
            get; set;
        }
        [DispId(2)]
        int WithinDays
        {
            get; set;
        }
        /// <summary>
        /// Discount crosses COM as CURRENCY, a 64-bit integer scaled by 10,000, so 2.5 travels as
        /// 25000 and any digits past four decimal places cannot survive.
        /// </summary>
        [DispId(3)]
        decimal Discount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }

        [DispId(100)]
        void Reset();
    }
}
