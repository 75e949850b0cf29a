/*
 * Declares the late-bound COM contract for a country record, with an ID, a code, a name and a
 * Reset call, all reached through IDispatch at fixed DispIds.
 */
using System;

namespace TelneZa
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("B5A81BCE-E280-4035-A4E1-B1DAAB77E47B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICountry
    {
        /// <summary>
        /// DispId 0 is the COM default member, so a caller that reads the object itself, without
        /// naming a property, gets ID.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        int ID { get; set; }

        [System.Runtime.InteropServices.DispId(1)]
        string Code { get; set; }

        [System.Runtime.InteropServices.DispId(2)]
        string Name { get; set; }

        [System.Runtime.InteropServices.DispId(100)]
        void Reset();
    }
}
