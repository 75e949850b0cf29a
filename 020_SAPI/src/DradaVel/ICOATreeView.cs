using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Chart of account view
    /// </summary>
    [Guid("FBB38488-CAE4-485a-AF75-8D0C8287A5FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOATreeView
    {
        /// <summary>
        /// ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Chart of account ID
        /// </summary>
        [DispId(1)]
        int CoaFID { get; set; }
        /// <summary>
        /// Account area type ID (for account view) = 0 Unknown, 1 Account, 2 = Group, 3 = Counter, 4 - mirror, 5 = copy, 6 = Result, 7 = comment
        /// </summary>
        [DispId(2)]
        int AccAreaFID { get; set; }
        /// <summary>
        /// Account ID - for account view
        /// </summary>
        [DispId(3)]
        int AccountFID { get; set; }
        /// <summary>
        /// Parent ID
        /// </summary>
        [DispId(4)]
        int ParentID { get; set; }
        /// <summary>
        /// Group ID (Account area ID for account and group, not used for counter)
        /// </summary>
        [DispId(5)]
        int GroupID { get; set; }
        /// <summary>
        /// ID of compared account
        /// </summary>
        [DispId(6)]
        int CompareFID { get; set; }
        /// <summary>
        /// Row type
        /// </summary>
        [DispId(7)]
        int Type { get; set; }
        /// <summary>
        /// Account number – for report presentation
        /// </summary>
        [DispId(8)]
        string Code { get; set; }
        /// <summary>
        /// Title - for report presentation
        /// </summary>
        [DispId(9)]
        string Name { get; set; }
        /// <summary>
        /// Second title - for report presentation
        /// </summary>
        [DispId(10)]
        string Name2 { get; set; }
        /// <summary>
        /// Remarks - for report presentation
        /// </summary>
        [DispId(11)]
        string Remarks { get; set; }
        /// <summary>
        /// Parent COA item
        /// </summary>
        [DispId(12)]
        ICOATreeView Parent { get; }
        /// <summary>
        /// Group COA item
        /// </summary>
        [DispId(13)]
        ICOATreeView Group { get; }
        /// <summary>
        /// Compared item
        /// </summary>
        [DispId(14)]
        ICOATreeView Compare { get; }
        /// <summary>
        /// Data of nodes - chart of account hierarchy (filled by GetCoaTreeView service or CoaTreeView method)
        /// </summary>
        [DispId(15)]
        IData Nodes { get; }
        /// <summary>
        /// Chart of account
        /// </summary>
        [DispId(16)]
        ICOA COA { get; }
        /// <summary>
        /// General ledger account for Account and AccountMirror items
        /// </summary>
        [DispId(17)]
        IAccountArea AccountArea { get; }
        /// <summary>
        /// General ledger account
        /// </summary>
        [DispId(18)]
        IAccount Account { get; }
        /// <summary>
        /// Balance for Account item type (must be fill with FillAccountStatementBalances or FillAccountStatementBalancesByDate methods)
        /// </summary>
        [DispId(19)]
        decimal Balance { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Current result balance for Account item type (must be fill with FillAccountStatementBalances or FillAccountStatementBalancesByDate methods)
        /// </summary>
        [DispId(20)]
        decimal BalanceCF { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Budget for Account item type (must be fill with FillAccountStatementBalances or FillAccountStatementBalancesByDate methods)
        /// </summary>
        [DispId(21)]
        decimal Budget { [return: MarshalAs(UnmanagedType.Currency)] get; }
        /// <summary>
        /// Details for counter definition (filled by GetCoaTreeView service)
        /// </summary>
        [DispId(22)]
        IData CounterDetails { get; }
        /// <summary>
        /// Flag - print or skip the item in report
        /// </summary>
        [DispId(23)]
        bool IsInvisible { get; set; }
        /// <summary>
        /// Page before flag for the group
        /// </summary>
        [DispId(24)]
        bool PageBefore { get; set; }
        /// <summary>
        /// Lines before for the group
        /// </summary>
        [DispId(25)]
        int LinesBefore { get; set; }
        /// <summary>
        /// Account balance sign - yes for credit balance
        /// </summary>
        [DispId(26)]
        bool IsCredit { get; set; }
        /// <summary>
        /// Interest group ID for the balance
        /// </summary>
        [DispId(27)]
        int InterestFID { get; set; }
        /// <summary>
        /// Liquidity group ID for the balance
        /// </summary>
        [DispId(28)]
        int LiquidityGroupFID { get; set; }
        /// <summary>
        /// Depreciation group ID for the balance
        /// </summary>
        [DispId(29)]
        int DepreciationFID { get; set; }
        /// <summary>
        /// Capital partner group ID for the balance
        /// </summary>
        [DispId(30)]
        int CapitalPartnerFID { get; set; }
        /// <summary>
        /// Private partner group ID for the balance
        /// </summary>
        [DispId(31)]
        int PrivatePartnerFID { get; set; }
        /// <summary>
        /// Use Name2 instead Name in report
        /// </summary>
        [DispId(32)]
        bool Name2Usage { get; set; }
        /// <summary>
        /// Do not post balance for the account 
        /// </summary>
        [DispId(33)]
        bool NoAccBalance { get; set; }
        /// <summary>
        /// Account balance in EUR in Last year
        /// </summary>
        [DispId(34)]
        decimal PrevBalance { [return: MarshalAs(UnmanagedType.Currency)] get; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}
