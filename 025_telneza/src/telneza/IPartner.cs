/*
 * Defines a partner record that COM clients reach through late-bound IDispatch calls, with an
 * integer ID, a name, a description and a decimal participation.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("8C6CDA26-ED3D-457F-8E42-92E6544BD8C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPartner
    {
        [DispId(0)]
        int ID
        {
            get;
            set;
        }

        [DispId(1)]
        string Name
        {
            get;
            set;
        }

        [DispId(2)]
        string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Participation has no Currency marshaling attribute, so the decimal uses default interop
        /// marshaling.
        /// </summary>
        [DispId(3)]
        decimal Participation
        {
            get;
            set;
        }
    }
}
