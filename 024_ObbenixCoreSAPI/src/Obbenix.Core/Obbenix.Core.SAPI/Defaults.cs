/*
 * Gathers default number-range keys and default currency numbers for nine categories and exposes
 * them read-only to COM through IDefaults. The constructor passes a newly built UserFiscalYear row
 * to FillFromUserFiscalYear, which copies each value out of that row into a property with a
 * private setter. Nothing else in this class writes them. The explicit IDefaults members forward
 * to the public properties, so COM and .NET callers read the same values.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
	[Guid("A62F7C3A-4FA1-4201-B103-8C9EA8022E41")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Defaults : IDefaults
	{
        /// <summary>
        /// The row handed over is a fresh TzDataRow, not one loaded here. Because
        /// FillFromUserFiscalYear is internal, other code in the assembly can call it again with a
        /// loaded row to replace these values.
        /// </summary>
        public Defaults()
		{
            FillFromUserFiscalYear(new TzDataRow(TzTable.UserFiscalYear));
		}
    	
		#region IDefaults Members
		/// <summary>
		/// Explicit implementation keeps the COM interface read-only while forwarding each member
		/// to the matching public property below.
		/// </summary>
		int IDefaults.DefSimpleNumRangeFID   { get { return this.DefSimpleNumRangeFID; } }
        int IDefaults.DefCompoundNumRangeFID   { get { return this.DefCompoundNumRangeFID; } }
		int IDefaults.DefPurchaseInvoiceNumRangeFID  { get { return this.DefPurchaseInvoiceNumRangeFID; } }
		int IDefaults.DefSalesInvoiceNumRangeFID  { get { return this.DefSalesInvoiceNumRangeFID; } }
		int IDefaults.DefPurchaseManualNumRangeFID { get { return this.DefPurchaseManualNumRangeFID; } }
		int IDefaults.DefSalesManualNumRangeFID { get { return this.DefSalesManualNumRangeFID; } }
		int IDefaults.DefPurchasePaymentRunNumRangeFID { get { return this.DefPurchasePaymentRunNumRangeFID; } }
		int IDefaults.DefSalesPaymentRunNumRangeFID          { get { return this.DefSalesPaymentRunNumRangeFID; } }
        int IDefaults.DefESRPaymentNumRangeFID          { get { return this.DefESRPaymentNumRangeFID; } }
        
		/// <summary>
		/// The currency numbers follow the same nine categories and the same forwarding pattern as
		/// the number ranges above.
		/// </summary>
		int IDefaults.DefSimpleCurrNum   { get { return this.DefSimpleCurrNum; } }
		int IDefaults.DefCompoundCurrNum   { get { return this.DefCompoundCurrNum; } }
		int IDefaults.DefPurchaseInvoiceCurrNum  { get { return this.DefPurchaseInvoiceCurrNum; } }
		int IDefaults.DefSalesInvoiceCurrNum  { get { return this.DefSalesInvoiceCurrNum; } }
		int IDefaults.DefPurchaseManualCurrNum { get { return this.DefPurchaseManualCurrNum; } }
		int IDefaults.DefSalesManualCurrNum { get { return this.DefSalesManualCurrNum; } }
		int IDefaults.DefPurchasePaymentRunCurrNum { get { return this.DefPurchasePaymentRunCurrNum; } }
		int IDefaults.DefSalesPaymentRunCurrNum          { get { return this.DefSalesPaymentRunCurrNum; } }
        int IDefaults.DefESRPaymentCurrNum          { get { return this.DefESRPaymentCurrNum; } }
		#endregion
		
		#region Default property members
        /// <summary>
        /// Private setters mean these values change only through FillFromUserFiscalYear.
        /// </summary>
        public int DefSimpleNumRangeFID { get; private set; }
        public int DefCompoundNumRangeFID { get; private set; }
		public int DefPurchaseInvoiceNumRangeFID  { get; private set; }
		public int DefSalesInvoiceNumRangeFID  { get; private set; }
		public int DefPurchaseManualNumRangeFID { get; private set; }
		public int DefSalesManualNumRangeFID { get; private set; }
		public int DefPurchasePaymentRunNumRangeFID { get; private set; }
		public int DefSalesPaymentRunNumRangeFID          { get; private set; }
        public int DefESRPaymentNumRangeFID          { get; private set; }
        
        public int DefSimpleCurrNum { get; private set; }		
        public int DefCompoundCurrNum { get; private set; }
		public int DefPurchaseInvoiceCurrNum  { get; private set; }
		public int DefSalesInvoiceCurrNum  { get; private set; }
		public int DefPurchaseManualCurrNum { get; private set; }
		public int DefSalesManualCurrNum { get; private set; }
		public int DefPurchasePaymentRunCurrNum { get; private set; }
		public int DefSalesPaymentRunCurrNum          { get; private set; }
        public int DefESRPaymentCurrNum          { get; private set; }
		#endregion

		/// <summary>
		/// Copies eighteen int columns from the one given row. It reads the number-range keys
		/// through TzUserFiscalYearFilter and the currency numbers through
		/// TzUserFiscalYearFrnFilter, so the same row is read with both filter sets.
		/// </summary>
		internal void FillFromUserFiscalYear(TzDataRow dr)
		{
			// Number ranges, in the same order as the properties: simple, compound, purchase and
			// sales invoice, purchase and sales manual, purchase and sales payment run, ESR
			// payment.
			DefSimpleNumRangeFID  = dr[TzUserFiscalYearFilter.defSimpleNumRangeFID].IntValue;
			DefCompoundNumRangeFID  = dr[TzUserFiscalYearFilter.defCompoundNumRangeFID].IntValue;
			DefPurchaseInvoiceNumRangeFID = dr[TzUserFiscalYearFilter.defPurchaseInvoiceNumRangeFID].IntValue;
			DefSalesInvoiceNumRangeFID = dr[TzUserFiscalYearFilter.defSalesInvoiceNumRangeFID].IntValue;
			DefPurchaseManualNumRangeFID = dr[TzUserFiscalYearFilter.defPurchaseManualNumRangeFID].IntValue;
			DefSalesManualNumRangeFID = dr[TzUserFiscalYearFilter.defSalesManualNumRangeFID].IntValue;
			DefPurchasePaymentRunNumRangeFID = dr[TzUserFiscalYearFilter.defPurchasePaymentRunNumRangeFID].IntValue;
			DefSalesPaymentRunNumRangeFID         = dr[TzUserFiscalYearFilter.defSalesPaymentRunNumRangeFID].IntValue;
            DefESRPaymentNumRangeFID         = dr[TzUserFiscalYearFilter.defESRPaymentNumRangeFID].IntValue;
            
			// Adding a category means adding a column read here, a property and an IDefaults
			// forwarder, for both the number range and the currency number.
			DefSimpleCurrNum  = dr[TzUserFiscalYearFrnFilter.defSimpleCurrNum].IntValue;
			DefCompoundCurrNum  = dr[TzUserFiscalYearFrnFilter.defCompoundCurrNum].IntValue;
			DefPurchaseInvoiceCurrNum = dr[TzUserFiscalYearFrnFilter.defPurchaseInvoiceCurrNum].IntValue;
			DefSalesInvoiceCurrNum = dr[TzUserFiscalYearFrnFilter.defSalesInvoiceCurrNum].IntValue;
			DefPurchaseManualCurrNum = dr[TzUserFiscalYearFrnFilter.defPurchaseManualCurrNum].IntValue;
			DefSalesManualCurrNum = dr[TzUserFiscalYearFrnFilter.defSalesManualCurrNum].IntValue;
			DefPurchasePaymentRunCurrNum = dr[TzUserFiscalYearFrnFilter.defPurchasePaymentRunCurrNum].IntValue;
			DefSalesPaymentRunCurrNum         = dr[TzUserFiscalYearFrnFilter.defSalesPaymentRunCurrNum].IntValue;
            DefESRPaymentCurrNum         = dr[TzUserFiscalYearFrnFilter.defESRPaymentCurrNum].IntValue;
		}
	}
}
