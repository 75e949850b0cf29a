/*
 * Describes a bank account for COM clients and ties it by settable foreign IDs to an account, a
 * bank and an account type. The three code properties are read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("C3695D5C-6231-458F-8E25-3D7BE95202E1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBankAccount
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Name { get; set; }
        [DispId(2)] string Iban { get; set; }
        [DispId(3)] string AccountNum { get; set; }
        /// <summary>
        /// Marshaled as COM CURRENCY, a scaled 64-bit integer with four decimal places, so finer
        /// decimal fractions cannot pass unchanged.
        /// </summary>
        [DispId(4)] decimal CreditLine { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(5)] int AccountFID { get; set; }
        [DispId(6)] int BankFID { get; set; }
        [DispId(7)] int BankAccountTypeFID { get; set; }
        [DispId(8)] string AccountCode { get; }
        [DispId(9)] string BankCode { get; }
        [DispId(10)] string CurrencyCode { get; }

        [DispId(100)]
        void Reset();
    }
}
