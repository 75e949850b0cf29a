/*
 * COM dispatch contract for a depreciation: ID, name and rate.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("66BE73C7-260C-4D14-A429-A386EDCB8437")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDepreciation
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        string Name { get; set; }

        /// <summary>
        /// Rate lacks the Currency attribute, so it crosses COM as a DECIMAL.
        /// </summary>
        [DispId(2)]
        decimal Rate { get; set; }
    }
}
