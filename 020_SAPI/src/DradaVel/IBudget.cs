using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
    /// <summary>
    /// Type for accounting budget
    /// </summary>
    [Guid("FE6BA275-F129-4F90-891F-90AD0E4B8078")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBudget
    {
        /// <summary>
        /// Budget ID
        /// </summary>
        [DispId(0)]
        int ID { get; set; }
        /// <summary>
        /// Budget code
        /// </summary>
        [DispId(1)]
        string Name { get; }
        /// <summary>
        /// Comment
        /// </summary>
        [DispId(2)]
        string Comment { get; }
    }
}
