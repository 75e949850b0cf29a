/*
 * Defines a report job that COM clients reach through late-bound IDispatch calls, with an integer
 * ID and a name at dispatch IDs 1 and 2.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("D88331CF-2D23-4E99-8D4B-1AFA43524FF3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReportJob
    {
        /// <summary>
        /// Report ID.
        /// </summary>
        [DispId(1)]
        int ID { get; set; }

        /// <summary>
        /// Report name.
        /// </summary>
        [DispId(2)]
        string Name { get; set; }
    }
}
