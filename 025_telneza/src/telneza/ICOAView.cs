/*
 * Identifies a view of a chart of accounts by ID and name and links it to its chart through
 * CoaFID.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("72B959D6-6DBA-45DE-B4DE-BB86187A8FD8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOAView
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Name { get; set; }
        [DispId(2)] int CoaFID { get; set; }
    }
}
