/*
 * Declares the late-bound COM contract for an account area record: settable ID, Name and a flag,
 * plus Reset at dispatch ID 100.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("B92F1EDF-3E03-40C7-B0C7-3DBBE2CB003F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAccountArea
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Name { get; set; }
        [DispId(2)] bool BalanceOrNominal { get; set; }

        [DispId(100)]
        void Reset();
    }
}
