using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type for EFCA bank account
    /// </summary>
    [Guid("E8947436-AFB5-4593-AC26-C11A0728AA5B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBankAccount
    {
        /// <summary>
        /// Bank account ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Account description
        /// </summary>
        [DispId(1)]
        string Name { get; set; }
        /// <summary>
        /// IBAN
        /// </summary>
        [DispId(2)]
        string Iban { get; set; }
        /// <summary>
        /// Bank account number
        /// </summary>
        [DispId(3)]
        string AccountNum { get; set; }
        /// <summary>
        /// CreditLine
        /// </summary>
        [DispId(4)]
        decimal CreditLine { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Account ID
        /// </summary>
        [DispId(5)]
        int AccountFID { get; set; }
        /// <summary>
        /// Bank ID
        /// </summary>
        [DispId(6)]
        int BankFID { get; set; }
        /// <summary>
        /// Bank account type ID
        /// </summary>
        [DispId(7)]
        int BankAccountTypeFID { get; set; }
        /// <summary>
        /// Account code
        /// </summary>
        [DispId(8)]
        string AccountCode { get; }
        /// <summary>
        /// Bank code
        /// </summary>
        [DispId(9)]
        string BankCode { get; }
        /// <summary>
        /// Currency code
        /// </summary>
        [DispId(10)]
        string CurrencyCode { get; }
        /// <summary>
        /// SEPA Unique sender ID
        /// </summary>
        [DispId(11)]
        String SenderID { get; set; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}
