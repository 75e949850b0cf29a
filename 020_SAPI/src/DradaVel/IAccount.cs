using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Interface with general ledger account
    /// </summary>
    [Guid("422B1A43-2C56-4225-BE02-3D9A79A365AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccount
    {
        /// <summary>
        /// Account ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Account type ID
        /// </summary>
        [DispId(1)]
        int AccTypeFID { get; set; }
        /// <summary>
        /// Currency ID
        /// </summary>
        [DispId(2)]
        int CurrencyFID { get; set; }
        /// <summary>
        /// VAT ID
        /// </summary>
        [DispId(3)]
        int VatFID { get; set; }
        /// <summary>
        /// Cost center ID
        /// </summary>
        [DispId(4)]
        int CostCenterFID { get; set; }
        /// <summary>
        /// Account number
        /// </summary>
        [DispId(5)]
        string Code { get; set; }
        /// <summary>
        /// Account description
        /// </summary>
        [DispId(6)]
        string Name { get; set; }
        /// <summary>
        /// Is cash or bank account
        /// </summary>
        [DispId(7)]
        bool IsMoneyAcc { get; set; }
        /// <summary>
        /// No statements for the account
        /// </summary>
        [DispId(8)]
        bool NoAccDetails { get; set; }
        /// <summary>
        /// Cost center required flag
        /// </summary>
        [DispId(9)]
        bool IsCcRequired { get; set; }
        /// <summary>
        /// Suppress zero balance on statement
        /// </summary>
        [DispId(10)]
        bool NoZeroPrint { get; set; }
        /// <summary>
        /// Couldn't post to this account directly
        /// </summary>
        [DispId(11)]
        bool NoDirectPosting { get; set; }
        /// <summary>
        /// Inactive account
        /// </summary>
        [DispId(12)]
        bool IsInactiv { get; set; }
        /// <summary>
        /// Starting balance in EUR
        /// </summary>
        [DispId(13)]
        decimal StartingBalance { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Starting balance in FC
        /// </summary>
        [DispId(14)]
        decimal StartingBalanceFC { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        /// <summary>
        /// Current balance in EUR
        /// </summary>
        [DispId(15)]
        decimal Balance { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Current balance in FC
        /// </summary>
        [DispId(16)]
        decimal BalanceFC { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Account type - for display
        /// </summary>
        [DispId(17)]
        string AccountTypeName { get; }
        /// <summary>
        /// Currency rate
        /// </summary>
        [DispId(18)]
        decimal CurrencyRate { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Currency unit
        /// </summary>
        [DispId(19)]
        decimal CurrencyUnit { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Currency code
        /// </summary>
        [DispId(20)]
        string CurrencyCode { get; }
        /// <summary>
        /// VAT code
        /// </summary>
        [DispId(21)]
        string VATCode { get; }
        /// <summary>
        /// Cost center code
        /// </summary>
        [DispId(22)]
        string CostCenterCode { get; }
        /// <summary>
        /// Chart of account view
        /// </summary>
        [DispId(23)]
        ICOATreeView COATreeView { get; }
        /// <summary>
        /// Total number of postings
        /// </summary>
        [DispId(24)]
        int PostingsCount { get; }
        /// <summary>
        /// Do not post balance for the account 
        /// </summary>
        [DispId(25)]
        bool NoAccBalance { get; set; }
        /// <summary>
        /// Include in valuation flag
        /// </summary>
        [DispId(26)]
        bool InclInValuation { get; set; }
        /// <summary>
        /// Debit amount (filled by FillBalances method)
        /// </summary>
        [DispId(27)]
        decimal DebitAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Credit amount (filled by FillBalances method)
        /// </summary>
        [DispId(28)]
        decimal CreditAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Number of debit postings
        /// </summary>
        [DispId(29)]
        int DebitPostingsCount { get; }
        /// <summary>
        /// Number of credit postings
        /// </summary>
        [DispId(30)]
        int CreditPostingsCount { get; }
        /// <summary>
        /// Current result balance in EUR (without new transaction)
        /// </summary>
        [DispId(31)]
        decimal BalanceCF { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Current result balance in FC (without new transaction)
        /// </summary>
        [DispId(32)]
        decimal BalanceCFFC { [return: MarshalAs(UnmanagedType.Currency)] get; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
        /// <summary>
        /// Fill account interface with up to date balances
        /// </summary>
        /// <returns></returns>
        [DispId(101)]
        int FillBalances([In][MarshalAs(UnmanagedType.Interface)] IManager manager);
        /// <summary>
        /// Fill account interface with up to date balances
        /// </summary>
        /// <param name="date">not later than balance date</param>
        /// <returns></returns>
        [DispId(102)]
        int FillBalancesByDate([In][MarshalAs(UnmanagedType.Interface)] IManager manager, [In] DateTime date);
    }
}
