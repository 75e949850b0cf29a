using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type for chart of account view
    /// </summary>
    [Guid("3C03F8D6-2318-4B1B-A8D2-73A7D0EC15D9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOAView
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
        /// Chart of account ID
        /// </summary>
        [DispId(2)]
        int CoaFID { get; set; }

    }
}
