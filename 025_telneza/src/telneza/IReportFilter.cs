/*
 * Defines the base report filter that COM clients set: whether to print the current date, and an
 * extra title. ITransactionListReportFilter extends it.
 */
namespace TelneZa
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("930D69A7-53AA-4F28-A8E8-FCAEEF7A0FB8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportFilter
    {
        [DispId(1)]
        bool PrintCurrentDate
        {
            get;
            set;
        }

        [DispId(2)]
        string AdditionalTitle
        {
            get;
            set;
        }
    }
}
