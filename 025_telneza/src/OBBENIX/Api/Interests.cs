/*
 * COM dispatch contract for an interest entry with only an ID and a name. Unlike most record
 * interfaces here, it has no Reset at DispId 100.
 */
using System;

namespace TelneZa
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1348D013-1DF9-4B9D-B820-3E088880177B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInterest
    {
        [System.Runtime.InteropServices.DispId(0)]
        int ID { get; set; }

        [System.Runtime.InteropServices.DispId(1)]
        string Name { get; set; }
    }
}
