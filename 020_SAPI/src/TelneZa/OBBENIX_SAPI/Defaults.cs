/*
 * Holds the default number range IDs and current numbers for each kind of booking, read from a
 * user fiscal year row and exposed to COM as read-only values. The constructor fills them from a
 * newly created user fiscal year row that is never loaded, so until FillFromUserFiscalYear is
 * called again with a loaded row, every property holds whatever such a fresh row's columns return.
 * Only this class can set the properties; other code in the assembly changes them only by passing
 * a row to FillFromUserFiscalYear.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    /// <summary>
    /// Summary description for Defaults.
    /// </summary>
    [Guid("A62F7C3A-4FA1-4201-B103-8C9EA8022E41"),
    ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class Defaults : IDefaults
    {
        public Defaults()
        {
            // The row is built here and not loaded, so these values are the columns' defaults
            // rather than stored settings.
            FillFromUserFiscalYear(new TzDataRow(TzTable.UserFiscalYear));
        }

        public int DefSimpleNumRangeFID { get; private set; }
        public int DefCompoundNumRangeFID { get; private set; }
        public int DefPurchaseInvoiceNumRangeFID { get; private set; }
        public int DefSalesInvoiceNumRangeFID { get; private set; }
        public int DefPurchaseManualNumRangeFID { get; private set; }
        public int DefSalesManualNumRangeFID { get; private set; }
        public int DefPurchasePaymentRunNumRangeFID { get; private set; }
        public int DefSalesPaymentRunNumRangeFID { get; private set; }
        public int DefESRPaymentNumRangeFID { get; private set; }
        public int DefSimpleCurrNum { get; private set; }
        public int DefCompoundCurrNum { get; private set; }
        public int DefPurchaseInvoiceCurrNum { get; private set; }
        public int DefSalesInvoiceCurrNum { get; private set; }
        public int DefPurchaseManualCurrNum { get; private set; }
        public int DefSalesManualCurrNum { get; private set; }
        public int DefPurchasePaymentRunCurrNum { get; private set; }
        public int DefSalesPaymentRunCurrNum { get; private set; }
        public int DefESRPaymentCurrNum { get; private set; }

        /// <summary>
        /// Copies every value from the given row in one pass without checks, overwriting all
        /// eighteen properties, so a partly filled row still replaces all earlier values.
        /// </summary>
        internal void FillFromUserFiscalYear(TzDataRow dr)
        {
            DefSimpleNumRangeFID = dr[TzUserFiscalYearFilter.DefSimpleNumRangeFID].IntValue;
            DefCompoundNumRangeFID = dr[TzUserFiscalYearFilter.DefCompoundNumRangeFID].IntValue;
            DefPurchaseInvoiceNumRangeFID = dr[TzUserFiscalYearFilter.DefPurchaseInvoiceNumRangeFID].IntValue;
            DefSalesInvoiceNumRangeFID = dr[TzUserFiscalYearFilter.DefSalesInvoiceNumRangeFID].IntValue;
            DefPurchaseManualNumRangeFID = dr[TzUserFiscalYearFilter.DefPurchaseManualNumRangeFID].IntValue;
            DefSalesManualNumRangeFID = dr[TzUserFiscalYearFilter.DefSalesManualNumRangeFID].IntValue;
            DefPurchasePaymentRunNumRangeFID = dr[TzUserFiscalYearFilter.DefPurchasePaymentRunNumRangeFID].IntValue;
            DefSalesPaymentRunNumRangeFID = dr[TzUserFiscalYearFilter.DefSalesPaymentRunNumRangeFID].IntValue;
            DefESRPaymentNumRangeFID = dr[TzUserFiscalYearFilter.DefESRPaymentNumRangeFID].IntValue;
            // The current number values come from the TzUserFiscalYearFrnFilter column set of the
            // same row, while the range IDs above use TzUserFiscalYearFilter.
            DefSimpleCurrNum = dr[TzUserFiscalYearFrnFilter.DefSimpleCurrNum].IntValue;
            DefCompoundCurrNum = dr[TzUserFiscalYearFrnFilter.DefCompoundCurrNum].IntValue;
            DefPurchaseInvoiceCurrNum = dr[TzUserFiscalYearFrnFilter.DefPurchaseInvoiceCurrNum].IntValue;
            DefSalesInvoiceCurrNum = dr[TzUserFiscalYearFrnFilter.DefSalesInvoiceCurrNum].IntValue;
            DefPurchaseManualCurrNum = dr[TzUserFiscalYearFrnFilter.DefPurchaseManualCurrNum].IntValue;
            DefSalesManualCurrNum = dr[TzUserFiscalYearFrnFilter.DefSalesManualCurrNum].IntValue;
            DefPurchasePaymentRunCurrNum = dr[TzUserFiscalYearFrnFilter.DefPurchasePaymentRunCurrNum].IntValue;
            DefSalesPaymentRunCurrNum = dr[TzUserFiscalYearFrnFilter.DefSalesPaymentRunCurrNum].IntValue;
            DefESRPaymentCurrNum = dr[TzUserFiscalYearFrnFilter.DefESRPaymentCurrNum].IntValue;
        }
    }
}
