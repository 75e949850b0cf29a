/*
 * Defines a payment term for COM clients with a code, a description, a number of due days and a
 * list of detail entries.
 */
namespace TelneZa
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("3378FB22-5AEA-4EFD-972E-5E6579A1511B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPayTerm
    {
        [DispId(0)]
        int ID
        {
            get; set;
        }
        [DispId(1)]
        string Code
        {
            get; set;
        }
        [DispId(2)]
        string Description
        {
            get; set;
        }
        [DispId(3)]
        int DueDays
        {
            get; set;
        }
        /// <summary>
        /// Details is get-only, so a client cannot swap the list, and the non-generic IList fixes
        /// no element type.
        /// </summary>
        [DispId(4)]
        IList Details
        {
            get;
        }

        [DispId(100)]
        void Reset();
    }
}
