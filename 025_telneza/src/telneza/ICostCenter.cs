/*
 * Exposes a cost center or project to COM clients, with code, dates, status flags, a read-only
 * Methods list, and Reset at dispatch ID 100.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("43492C15-5CFC-477C-9E84-469AA0FD91B2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICostCenter
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Code { get; set; }
        [DispId(2)] string Name { get; set; }
        [DispId(3)] string Comment { get; set; }
        /// <summary>
        /// This is an untyped IList with no setter, so clients cannot replace the list through this
        /// interface.
        /// </summary>
        [DispId(4)] IList Methods { get; }
        [DispId(5)] bool IsProject { get; set; }
        [DispId(6)] DateTime StartDate { get; set; }
        [DispId(7)] DateTime EndDate { get; set; }
        [DispId(8)] bool IsInactive { get; set; }
        [DispId(9)] bool IsGroup { get; set; }

        [DispId(100)]
        void Reset();
    }
}
