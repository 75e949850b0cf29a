/*
 * Describes an invoice to COM clients through IDispatch. Callers set header data such as party,
 * pay method, term, dates, numbers, amounts and remarks. Read-only members expose the party number
 * and names, codes, balances, the current reminder state, the linked transaction and the
 * payment-posting list. Reset sits at DispId 100, apart from the properties numbered 0 to 33.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("9EE0C205-7263-4A2F-91EE-ADA86D6DDB8E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInvoice
    {
        /// <summary>
        /// Unlike the other record interfaces in these files, the key here is a Guid, not an int,
        /// and as DispId 0 it is the object's default value.
        /// </summary>
        [DispId(0)]
        Guid ID { get; set; }

        [DispId(1)]
        int AuthorizerFID { get; set; }

        [DispId(2)]
        int PartyFID { get; set; }

        [DispId(3)]
        int PayMethodFID { get; set; }

        [DispId(4)]
        int PayTermFID { get; set; }

        [DispId(5)]
        int VatFID { get; set; }

        [DispId(6)]
        int PersonRoleFID { get; set; }

        [DispId(7)]
        DateTime InvoiceDate { get; set; }

        [DispId(8)]
        DateTime DueDate { get; set; }

        [DispId(9)]
        DateTime ModifyDate { get; set; }

        [DispId(10)]
        int InvoiceNum { get; set; }

        [DispId(11)]
        int ReminderLevel { get; set; }

        [DispId(12)]
        string FreeInvoiceNum { get; set; }

        [DispId(13)]
        string Text { get; set; }

        [DispId(14)]
        string PayslipCode { get; set; }

        /// <summary>
        /// The amounts and ExchangeRate are marshalled as CURRENCY, a 64-bit integer scaled by
        /// 10,000, so only four decimal places reach COM. A rate of 1.08765 cannot be carried
        /// exactly.
        /// </summary>
        [DispId(15)]
        decimal TotalAmount { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(16)]
        decimal TotalAmountFC { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(17)]
        decimal ExchangeRate { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }

        [DispId(18)]
        bool IsAuthorized{ get; set; }

        [DispId(19)]
        bool NoReminders { get; set; }

        [DispId(20)]
        ITransaction Transaction { get; }

        [DispId(21)]
        int PartyNum { get; }

        [DispId(22)]
        string PayTermCode { get; }

        [DispId(23)]
        string AccountCode { get; }

        [DispId(24)]
        string CurrencyCode { get; }

        /// <summary>
        /// Balance and BalanceFC have getters only, so COM callers cannot write them, and they use
        /// the same CURRENCY marshalling.
        /// </summary>
        [DispId(25)]
        decimal Balance { [return: MarshalAs(UnmanagedType.Currency)] get; }

        [DispId(26)]
        decimal BalanceFC { [return: MarshalAs(UnmanagedType.Currency)] get; }

        [DispId(27)]
        string BarCode { get; set; }

        /// <summary>
        /// CurrentReminderLevel and CurrentReminderDate are read-only, next to the settable
        /// ReminderLevel at DispId 11.
        /// </summary>
        [DispId(28)]
        int CurrentReminderLevel { get; }

        [DispId(29)]
        DateTime CurrentReminderDate { get; }

        [DispId(30)]
        string PartyName { get; }

        [DispId(31)]
        string PartyShortName { get; }

        [DispId(32)]
        IList PaymentPostings { get; }

        [DispId(33)]
        string Remarks { get; set; }

        [DispId(100)]
        void Reset();
    }
}
