/*
 * COM dispatch contract for a language with an ID, a code, a name and Reset. It uses the same
 * DispIds as ICountry, so one late-bound routine can read either.
 */
using System;

namespace TelneZa
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C7B5AF82-D5DA-4D89-9553-72EA4B4B30CD")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILanguage
    {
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
