using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Chart of account
    /// </summary>
    [Guid("7F5B6A86-5281-44dc-B21B-F4072FAB5353")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOA
    {
        /// <summary>
        /// ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [DispId(1)]
        string Name { get; set; }
        /// <summary>
        /// Master
        /// </summary>
        [DispId(2)]
        bool IsMaster { get; set; }
        /// <summary>
        /// Data of account items (filled by GetCoaTreeView service)
        /// </summary>
        [DispId(3)]
        IData TreeItems { get; }
        /// <summary>
        /// Data of nodes - chart of account hierarchy (filled by GetCoaTreeView service or CoaTreeView method)
        /// </summary>
        [DispId(4)]
        IData Nodes { get; }
        /// <summary>
        /// View of chart of account (filled by GetCoaTreeView service)
        /// </summary>
        [DispId(5)]
        IData COAViews { get; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}
