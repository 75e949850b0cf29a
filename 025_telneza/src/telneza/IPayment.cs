/*
 * Defines a payment object that COM clients reach through late-bound IDispatch calls, using the
 * fixed dispatch IDs below. Key and text fields can be set by the caller, while amounts, looked-up
 * names and counts are read-only, and two methods apply the payment to an invoice.
 */
namespace TelneZa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid identifies this interface to registered COM clients, so changing it or any DispId
    /// breaks callers that bind by those values.
    /// </summary>
    [ComVisible(true)]
    [Guid("260625B7-36F9-4CE7-A976-71F675C4CDF2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayment
    {
        #region Only Payments, others don't have

        /// <summary>
        /// Dispatch ID 0 is the COM default member, so a script that uses the payment object as a
        /// plain value reads this ID.
        /// </summary>
        [DispId(0)]
        Guid ID
        {
            get; set;
        }
        [DispId(1)]
        int AccountFID
        {
            get; set;
        }
        [DispId(2)]
        int PartyFID
        {
            get; set;
        }
        [DispId(3)]
        int PersonRoleFID
        {
            get; set;
        }
        [DispId(4)]
        string Text
        {
            get; set;
        }
        [DispId(5)]
        int PaymentTransactionTypeFID
        {
            get; set;
        }
        [DispId(6)]
        decimal Amount
        {
            // Amounts cross COM as the Currency type, a 64-bit integer scaled by 10,000, so values
            // keep four decimal places.
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
        }
        [DispId(7)]
        decimal AmountFC
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
        }
        [DispId(8)]
        decimal PaymentRate
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
        }
        [DispId(9)]
        int PaymentNum
        {
            get;
        }
        [DispId(10)]
        string AccountCode
        {
            get;
        }
        [DispId(11)]
        string AccountName
        {
            get;
        }
        [DispId(12)]
        string CurrencyCode
        {
            get;
        }
        [DispId(13)]
        int CurrencyFID
        {
            get;
        }
        [DispId(14)]
        int PartyNum
        {
            get;
        }
        [DispId(15)]
        string PartyName
        {
            get;
        }
        [DispId(16)]
        string PartyShortName
        {
            get;
        }
        [DispId(17)]
        string FreePartyNum
        {
            get;
        }
        [DispId(18)]
        int InvoiceCount
        {
            get;
        }

        [DispId(19)]
        ITransaction Transaction
        {
            get;
        }
        [DispId(20)]
        IList PaymentDetailsList
        {
            get;
        }

        [DispId(21)]
        int PayInvoice([In] IInvoice Invoice);

        /// <summary>
        /// Unlike PayInvoice, the caller supplies the pay, FC, discount and write-off amounts, each
        /// marshalled as Currency.
        /// </summary>
        [DispId(22)]
        int PayInvoiceCustom([In] IInvoice invoice, 
            [In, MarshalAs(UnmanagedType.Currency)] decimal payAmount,
            [In, MarshalAs(UnmanagedType.Currency)] decimal payAmountFC,
            [In, MarshalAs(UnmanagedType.Currency)] decimal discountAmount,
            [In, MarshalAs(UnmanagedType.Currency)] decimal writeOffAmount);

        #endregion

        [DispId(100)]
        void Reset();
    }
}
