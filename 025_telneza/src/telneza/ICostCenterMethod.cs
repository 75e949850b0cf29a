/*
 * Describes one link from a master to a child cost center with a percentage. The IDs and the
 * percentage are settable, while the child code and name are read-only.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("CDE85882-C39D-4983-A7D4-809FE033C675")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICostCenterMethod
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] int MasterFID { get; set; }
        [DispId(2)] int ChildFID { get; set; }
        /// <summary>
        /// Sent as COM CURRENCY, so percentages keep at most four decimal places.
        /// </summary>
        [DispId(3)] decimal Percentage { [return: MarshalAs(UnmanagedType.Currency)] get; [param: MarshalAs(UnmanagedType.Currency)] set; }
        [DispId(4)] string ChildCode { get; }
        [DispId(5)] string ChildName { get; }

        [DispId(100)]
        void Reset();
    }
}
