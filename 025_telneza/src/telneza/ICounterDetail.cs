/*
 * Pairs a boolean state with a chart of accounts tree item, where COAItem is typed as the concrete
 * COATreeView class rather than ICOATreeView.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("19E0D178-119E-41C5-B09E-E26AB86EE873")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICounterDetail
    {
        [DispId(1)] bool State { get; set; }
        [DispId(2)] COATreeView COAItem { get; set; }
    }
}
