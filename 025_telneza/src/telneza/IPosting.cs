/*
 * Defines a single posting line for COM clients. Guid keys link it to its transaction and invoice,
 * and integer references name the accounts, VAT, cost center and posting type. Seven decimal
 * amounts cross COM as CURRENCY. The members from PartyNum to InvoiceDate are read-only, so
 * clients can see party and invoice details but cannot set them here. Reset and CalcAmounts sit at
 * dispatch IDs 100 and 101, apart from the properties.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("CA070621-8493-4E99-9637-22C205AF4FF2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPosting
    {
        #region Postings

        /// <summary>
        /// ID, TransactionFID and InvoiceFID are Guids, while the account and VAT references are
        /// integers.
        /// </summary>
        [DispId(0)]
        Guid ID
        {
            get; set;
        }
        [DispId(1)]
        Guid TransactionFID
        {
            get; set;
        }
        [DispId(2)]
        Guid InvoiceFID
        {
            get; set;
        }
        [DispId(3)]
        int AccountFID
        {
            get; set;
        }
        [DispId(4)]
        int ContraAccountFID
        {
            get; set;
        }
        [DispId(5)]
        int VatFID
        {
            get; set;
        }
        [DispId(6)]
        int VatAccountFID
        {
            get; set;
        }
        [DispId(7)]
        int CostCenterFID
        {
            get; set;
        }
        [DispId(8)]
        int PostingTypeFID
        {
            get; set;
        }
        /// <summary>
        /// CURRENCY is a 64-bit integer scaled by 10,000, so an amount of 19.99 travels as 199900
        /// and any digits past four decimal places cannot survive.
        /// </summary>
        [DispId(9)]
        decimal Amount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(10)]
        decimal FcAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        /// <summary>
        /// ExchangeRate, VatPercent and VatQuote have the same limit, so a rate such as 1.0834567
        /// cannot pass through unchanged.
        /// </summary>
        [DispId(11)]
        decimal ExchangeRate
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(12)]
        decimal VatAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(13)]
        decimal VatFcAmount
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(14)]
        decimal VatPercent
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(15)]
        decimal VatQuote
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get;
            [param: MarshalAs(UnmanagedType.Currency)]
            set;
        }
        [DispId(16)]
        string Text
        {
            get; set;
        }
        [DispId(17)]
        string FreeCode
        {
            get; set;
        }
        [DispId(18)]
        bool IsDebit
        {
            get; set;
        }
        [DispId(19)]
        bool IsInclusive
        {
            get; set;
        }
        [DispId(20)]
        bool IsInvisible
        {
            get; set;
        }
        /// <summary>
        /// PostingIndex can be set by clients, unlike the party and invoice fields that follow it.
        /// </summary>
        [DispId(21)]
        int PostingIndex
        {
            get; set;
        }
        [DispId(22)]
        int PartyNum
        {
            get;
        }

        [DispId(23)]
        string FreePartyNum
        {
            get;
        }

        [DispId(24)]
        string PartyName
        {
            get;
        }

        [DispId(25)]
        int InvoiceNum
        {
            get;
        }

        [DispId(26)]
        string FreeInvoiceNum
        {
            get;
        }

        [DispId(27)]
        DateTime InvoiceDate
        {
            get;
        }

        #endregion

        [DispId(100)]
        void Reset();

        /// <summary>
        /// The amount argument is marshaled as CURRENCY on the way in, with the same four-decimal
        /// limit as the properties.
        /// </summary>
        [DispId(101)]
        void CalcAmounts([In, MarshalAs(UnmanagedType.Currency)] decimal amount, 
            [In] bool isRounding);
    }
}
