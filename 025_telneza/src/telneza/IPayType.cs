/*
 * Defines a pay type for COM clients with an integer ID, a person role reference, a name and an
 * IsManual flag, plus Reset at dispatch ID 100.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("AF5CA478-4C8B-4FB4-8F70-BE03AC1F29A2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayType
    {
        [DispId(0)]
        int ID
        {
            get; set;
        }
        [DispId(1)]
        int PersonRoleFID
        {
            get; set;
        }
        [DispId(2)]
        string Name
        {
            get; set;
        }
        [DispId(3)]
        bool IsManual
        {
            get; set;
        }

        [DispId(100)]
        void Reset();
    }
}
