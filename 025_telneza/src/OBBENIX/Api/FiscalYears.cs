/*
 * COM dispatch contract for a fiscal year, with a name, two date ranges, a closed flag, the FID of
 * its result account, and Reset.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("714496A5-485F-42F0-90BA-4BFF91222326")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFiscalYear
    {
        [DispId(0)]
        int ID { get; set; }

        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        DateTime DateFrom { get; set; }

        [DispId(3)]
        DateTime DateUntil { get; set; }

        /// <summary>
        /// The document-date range has its own setters, separate from the period set by DateFrom
        /// and DateUntil.
        /// </summary>
        [DispId(4)]
        DateTime DocDateFrom { get; set; }

        [DispId(5)]
        DateTime DocDateUntil { get; set; }

        [DispId(6)]
        bool Closed { get; set; }

        [DispId(7)]
        int ResultAccountFID { get; set; }

        [DispId(100)]
        void Reset();
    }
}
