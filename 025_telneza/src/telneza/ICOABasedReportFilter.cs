/*
 * Defines the filter for reports built on a chart of accounts. It holds a current and a previous
 * date range, inclusion and layout flags, and references to a chart, a view and an account area.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("A43AFC60-6231-426D-A33E-9B51689BC384")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICOABasedReportFilter : IReportFilter
    {
        [DispId(1)] DateTime DateFrom { get; set; }
        [DispId(2)] DateTime DateUntil { get; set; }
        [DispId(3)] DateTime PrevDateFrom { get; set; }
        [DispId(4)] DateTime PrevDateUntil { get; set; }
        [DispId(8)] bool InclAccountCode { get; set; }
        [DispId(9)] bool InclZeroGroup { get; set; }
        [DispId(10)] bool InclEmptyItem { get; set; }
        [DispId(11)] bool InclZeroAccount { get; set; }
        [DispId(12)] bool InclZeroCounterResult { get; set; }
        [DispId(13)] bool InclInvisibleItem { get; set; }
        [DispId(14)] bool ShowAccPercentage { get; set; }
        [DispId(15)] bool UseForPreviousYear { get; set; }
        [DispId(16)] bool IncludeInactive { get; set; }
        /// <summary>
        /// There are five numbered title flags before and five after, each with its own dispatch ID
        /// from 17 to 26.
        /// </summary>
        [DispId(17)] bool TitleBefore1 { get; set; }
        [DispId(18)] bool TitleBefore2 { get; set; }
        [DispId(19)] bool TitleBefore3 { get; set; }
        [DispId(20)] bool TitleBefore4 { get; set; }
        [DispId(21)] bool TitleBefore5 { get; set; }
        [DispId(22)] bool TitleAfter1 { get; set; }
        [DispId(23)] bool TitleAfter2 { get; set; }
        [DispId(24)] bool TitleAfter3 { get; set; }
        [DispId(25)] bool TitleAfter4 { get; set; }
        [DispId(26)] bool TitleAfter5 { get; set; }
        /// <summary>
        /// These three carry no DispId attribute, so their dispatch IDs are assigned by the interop
        /// layer rather than fixed like the rest.
        /// </summary>
        int CoaFID { get; set; }
        int CoaViewFID { get; set; }
        int AccAreaFID { get; set; }
    }
}
