/*
 * Defines a report language exposed to COM with a read-only ID, code and name, with dispatch IDs
 * starting at 1.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("CE5EC39E-4047-4280-859D-71C5D87DFFCC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRepLanguage
    {
        [DispId(1)]
        int ID
        {
            get;
        }

        [DispId(2)]
        string Code
        {
            get;
        }

        [DispId(3)]
        string Name
        {
            get;
        }
    }
}
