/*
 * Defines a payment line for COM clients. It holds Guid keys for itself, its payment and its
 * invoice, an Invoice object, a text, and five decimal amounts that all cross COM as CURRENCY.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("CFE98516-0765-4C2A-A59E-64BDF572DAD9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPaymentDetail
    {
        [DispId(0)]
        Guid ID
        {
            get; set;
        }
        [DispId(1)]
        Guid PaymentFID
        {
            get; set;
        }
        /// <summary>
        /// The invoice appears twice, as the IInvoice object and as the InvoiceFID Guid, and both
        /// have setters.
        /// </summary>
        [DispId(2)]
        IInvoice Invoice
        {
            get; set;
        }
        [DispId(3)]
        Guid InvoiceFID
        {
            get; set;
        }
        [DispId(4)]
        string Text
        {
            get; set;
        }
        /// <summary>
        /// Each amount below is marshaled as CURRENCY in both directions, on the getter's return
        /// value and on the setter's parameter.
        /// </summary>
        [DispId(5)]
        decimal PayAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(6)]
        decimal PayAmountFC
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(7)]
        decimal Discount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(8)]
        decimal WriteOff
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        /// <summary>
        /// PaymentRate has the same four-decimal CURRENCY limit, so a rate such as 1.123456 cannot
        /// pass through unchanged.
        /// </summary>
        [DispId(9)]
        decimal PaymentRate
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
