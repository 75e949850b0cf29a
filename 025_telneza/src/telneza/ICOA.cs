/*
 * Represents a chart of accounts to COM clients, with settable identity and flag and three
 * read-only, untyped IList collections. Callers cannot replace the lists through this interface
 * and must cast each element themselves.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("3FA8074E-4253-4197-8C82-7A3C2CA87C61")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOA
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Name { get; set; }
        [DispId(2)] bool IsMaster { get; set; }
        [DispId(3)] IList TreeItems { get; }
        [DispId(4)] IList Nodes { get; }
        [DispId(5)] IList COAViews { get; }

        [DispId(100)]
        void Reset();
    }
}
