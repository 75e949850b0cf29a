/*
 * Models one node of a chart of accounts tree for COM clients. Each node stores settable foreign
 * IDs for its chart, area, account, parent, group and comparison node. Beside them it exposes
 * read-only properties typed as ICOATreeView, ICOA, IAccountArea and IAccount, so clients can walk
 * the tree through Parent, Nodes and Next.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("9EBF9942-8229-4E1D-944F-DCE4CD590455")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOATreeView
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] int CoaFID { get; set; }
        [DispId(2)] int AccAreaFID { get; set; }
        [DispId(3)] int AccountFID { get; set; }
        /// <summary>
        /// ParentID, GroupID and CompareFID are settable integers, while Parent, Group and Compare
        /// are read-only objects, so relinking a node through this interface can only go through
        /// the IDs.
        /// </summary>
        [DispId(4)] int ParentID { get; set; }
        [DispId(5)] int GroupID { get; set; }
        [DispId(6)] int CompareFID { get; set; }
        [DispId(7)] int Type { get; set; }
        [DispId(8)] string Code { get; set; }
        [DispId(9)] string Name { get; set; }
        [DispId(10)] string Name2 { get; set; }
        [DispId(11)] string Remarks { get; set; }
        [DispId(12)] ICOATreeView Parent { get; }
        [DispId(13)] ICOATreeView Group { get; }
        [DispId(14)] ICOATreeView Compare { get; }
        /// <summary>
        /// Nodes is an untyped IList, so each element needs a cast.
        /// </summary>
        [DispId(15)] IList Nodes { get; }
        [DispId(16)] ICOA COA { get; }
        [DispId(17)] IAccountArea AccountArea { get; }
        [DispId(18)] IAccount Account { get; }
        /// <summary>
        /// The three figures are get-only and returned as COM CURRENCY, which limits them to four
        /// decimal places.
        /// </summary>
        [DispId(19)] decimal Balance { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(20)] decimal BalanceCF { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(21)] decimal Budget { [return: MarshalAs(UnmanagedType.Currency)] get; }
        [DispId(22)] IList CounterDetails { get; }
        [DispId(23)] bool IsInvisible { get; set; }
        [DispId(24)] bool PageBefore { get; set; }
        [DispId(25)] int LinesBefore { get; set; }
        [DispId(26)] bool IsCredit { get; set; }
        [DispId(27)] int InterestFID { get; set; }
        [DispId(28)] int LiquidityGroupFID { get; set; }
        [DispId(29)] int DepreciationFID { get; set; }
        [DispId(30)] int CapitalPartnerFID { get; set; }
        [DispId(31)] int PrivatePartnerFID { get; set; }
        [DispId(32)] bool Name2Usage { get; set; }
        [DispId(33)] bool NoAccBalance { get; set; }
        [DispId(34)] ICOATreeView Next { get; }

        [DispId(100)]
        void Reset();
    }
}
