/*
 * Declares the late-bound COM contract for an account record. Scripting or other COM clients can
 * set its stored fields, read the values the implementing class computes or looks up through
 * getter-only members, and invoke three operations by dispatch number. FillBalances and
 * FillBalancesByDate take an IManager interface pointer and return an int.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    /// <summary>
    /// The Guid and the dispatch-only interface type fix the identity that COM callers bind to.
    /// </summary>
    [ComVisible(true)]
    [Guid("E1884169-D6B7-406A-9F6B-7CEA6CB7E1CA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccount
    {
        /// <summary>
        /// Late-bound callers invoke members by these DispIds, so existing numbers must stay
        /// unchanged. Properties use 0 to 30 and methods start at 100.
        /// </summary>
        [DispId(0)] int ID { get; set; }
        [DispId(1)] int AccTypeFID { get; set; }
        [DispId(2)] int CurrencyFID { get; set; }
        [DispId(3)] int VatFID { get; set; }
        [DispId(4)] int CostCenterFID { get; set; }
        [DispId(5)] string Code { get; set; }
        [DispId(6)] string Name { get; set; }
        [DispId(7)] bool IsMoneyAcc { get; set; }
        [DispId(8)] bool NoAccDetails { get; set; }
        [DispId(9)] bool IsCcRequired { get; set; }
        [DispId(10)] bool NoZeroPrint { get; set; }
        [DispId(11)] bool NoDirectPosting { get; set; }
        [DispId(12)] bool IsInactiv { get; set; }
        /// <summary>
        /// Marshaling as COM Currency sends a scaled 64-bit integer. Values keep at most four
        /// decimal places and must lie within about plus or minus 922 trillion, as for every
        /// Currency member here.
        /// </summary>
        [DispId(13)] decimal StartingBalance { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(14)] decimal StartingBalanceFC { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(15)] decimal Balance { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(16)] decimal BalanceFC { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(17)] string AccountTypeName { get; }
        [DispId(18)] decimal CurrencyRate { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(19)] decimal CurrencyUnit { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(20)] string CurrencyCode { get; }
        [DispId(21)] string VATCode { get; }
        [DispId(22)] string CostCenterCode { get; }
        [DispId(23)] ICOATreeView COATreeView { get; }
        [DispId(24)] int PostingsCount { get; }
        [DispId(25)] bool NoAccBalance { get; set; }
        [DispId(26)] bool InclInValuation { get; set; }
        [DispId(27)] decimal DebitAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(28)] decimal CreditAmount { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(29)] int DebitPostingsCount { get; }
        [DispId(30)] int CreditPostingsCount { get; }

        [DispId(100)]
        void Reset();

        /// <summary>
        /// COM callers must pass an object that implements IManager.
        /// </summary>
        [DispId(101)]
        int FillBalances([In, MarshalAs(UnmanagedType.Interface)] IManager manager);

        [DispId(102)]
        int FillBalancesByDate([In, MarshalAs(UnmanagedType.Interface)] IManager manager, [In] DateTime date);
    }
}
