/*
 * Defines a user group exposed to COM with a settable ID, name, description and IsSystem flag at
 * dispatch IDs 1 to 4.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("9CC63090-B027-4642-B132-3DC93967E65F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUserGroup
    {
        [DispId(1)]
        int ID
        {
            get;
            set;
        }

        [DispId(2)]
        string Name
        {
            get;
            set;
        }

        [DispId(3)]
        string Description
        {
            get;
            set;
        }

        [DispId(4)]
        bool IsSystem
        {
            get;
            set;
        }
    }
}
