/*
 * Exposes default settings to COM as read-only values. For each kind of booking document it gives
 * a number-range FID and a matching current number. The nine FID getters have fixed DispIds 1 to
 * 9, while the nine current-number getters carry none.
 */
using System;
using System.Runtime.InteropServices;

namespace TelneZa
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("6655F3FB-9BAF-4479-861C-9A1F8D63CFBF")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDefaults
    {
        /// <summary>
        /// No member uses DispId 0, so the interface has no default value member.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int DefSimpleNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(2)]
        int DefCompoundNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(3)]
        int DefPurchaseInvoiceNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(4)]
        int DefSalesInvoiceNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(5)]
        int DefPurchaseManualNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(6)]
        int DefSalesManualNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(7)]
        int DefPurchasePaymentRunNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(8)]
        int DefSalesPaymentRunNumRangeFID { get; }

        [System.Runtime.InteropServices.DispId(9)]
        int DefESRPaymentNumRangeFID { get; }

        /// <summary>
        /// Without a DispId these members get DISPIDs assigned by the runtime, so late-bound
        /// callers should resolve them by name rather than by a fixed number.
        /// </summary>
        int DefSimpleCurrNum { get; }
        int DefCompoundCurrNum { get; }
        int DefPurchaseInvoiceCurrNum { get; }
        int DefSalesInvoiceCurrNum { get; }
        int DefPurchaseManualCurrNum { get; }
        int DefSalesManualCurrNum { get; }
        int DefPurchasePaymentRunCurrNum { get; }
        int DefSalesPaymentRunCurrNum { get; }
        int DefESRPaymentCurrNum { get; }
    }
}
