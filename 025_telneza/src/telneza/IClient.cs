/*
 * Declares the late-bound COM contract for a client record. It holds text fields for identity,
 * contact and address, two timestamps, VAT and rounding flags, numeric references for language,
 * country and currency, and three read-only lists. Reset, at dispatch number 100, is its only
 * method.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [ComVisible(true)]
    [Guid("7DBD090F-0D80-4167-9CF1-46B68170B064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IClient
    {
        [DispId(0)] int ID { get; set; }
        [DispId(1)] string Code { get; set; }
        [DispId(2)] string Name { get; set; }
        [DispId(3)] string Person { get; set; }
        [DispId(4)] string City { get; set; }
        [DispId(5)] string Street { get; set; }
        [DispId(6)] string Remarks { get; set; }
        [DispId(7)] string Telephone { get; set; }
        [DispId(8)] string Zip { get; set; }
        [DispId(9)] string VatNumber { get; set; }
        /// <summary>
        /// DateTime crosses the dispatch boundary as an Automation DATE, a floating-point day
        /// count.
        /// </summary>
        [DispId(10)] DateTime BackupTS { get; set; }
        [DispId(11)] DateTime LastTimestamp { get; set; }
        [DispId(12)] bool IsDiscountSwissRounded { get; set; }
        [DispId(13)] bool IsKCSwissRounded { get; set; }
        [DispId(14)] bool IsTemplate { get; set; }
        [DispId(15)] bool IsVATSwissRounded { get; set; }
        [DispId(16)] bool VatAgreed { get; set; }
        [DispId(17)] bool VatPaymentBased { get; set; }
        [DispId(18)] bool VatRequired { get; set; }
        [DispId(19)] bool VatSimplefied { get; set; }
        /// <summary>
        /// Only a getter is declared, so callers cannot replace the list. The non-generic IList
        /// gives them no element type.
        /// </summary>
        [DispId(20)] IList FiscalYears { get; }
        [DispId(21)] IList VatPeriods { get; }
        [DispId(22)] int LanguageFID { get; set; }
        [DispId(23)] int CountryFID { get; set; }
        [DispId(24)] int CurrencyFID { get; set; }
        [DispId(25)] string CurrencyCode { get; set; }
        [DispId(26)] IList ConsolidatedClients { get; }

        [DispId(100)]
        void Reset();
    }
}
