using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// General ledger account of balance area
    /// </summary>
    [Guid("F1984EE2-A84C-405b-B899-5BE08276FD63")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountArea
    {
        /// <summary>
        /// Account ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        [DispId(1)]
        string Name { get; set; }
        /// <summary>
        /// Nominal or balance account flag (0 - balance, NULL or -1 - nominal)
        /// </summary>
        [DispId(2)]
        bool BalanceOrNominal { get; set; }

        /// <summary>
        /// Reset interface
        /// </summary>
        [DispId(100)]
        void Reset();
    }
}
