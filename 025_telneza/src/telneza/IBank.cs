/*
 * Declares the dispatch interface for a bank master record, with settable ID and address data.
 * Reset sits at dispatch ID 100, apart from the property IDs 0 to 8.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("6BEBF472-B38E-4DBB-ACE1-BFED129ECD43")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBank
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Code { get; set; }
        [DispId(2)] string Name { get; set; }
        [DispId(3)] string Address { get; set; }
        [DispId(4)] string BankPC { get; set; }
        [DispId(5)] string City { get; set; }
        [DispId(6)] string PostAddress { get; set; }
        [DispId(7)] string Swift { get; set; }
        [DispId(8)] string ZipCode { get; set; }

        [DispId(100)]
        void Reset();
    }
}
