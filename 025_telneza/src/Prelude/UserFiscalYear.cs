/*
 * Defaults row, tagged with the Map name UserFiscalYear, that holds nine pairs of values: a
 * NumRangeFID and a CurrNum for each prefix. Every setter is private and the class has no code of
 * its own. From C#, then, the values can arrive only through reflection, never through plain
 * assignment. Callers get a read-only snapshot.
 */
using System.Runtime.InteropServices;
using System;
namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("AD04A120-6B05-4C10-9561-DB5D310D4E4F")]
	[ComVisible(true)]
	[Map("UserFiscalYear")]
    public class Defaults : TzDataRow<int>, IDefaults
    {
        /// <summary>
        /// NumRangeFID values, one for each prefix: Simple, Compound, PurchaseInvoice,
        /// SalesInvoice, PurchaseManual, SalesManual, PurchasePaymentRun, SalesPaymentRun and
        /// ESRPayment.
        /// </summary>
        [Map("defSimpleNumRangeFID")]               public int DefSimpleNumRangeFID { get; private set; }
        [Map("defCompoundNumRangeFID")]             public int DefCompoundNumRangeFID { get; private set; }
        [Map("defPurchaseInvoiceNumRangeFID")]      public int DefPurchaseInvoiceNumRangeFID { get; private set; }
        [Map("defSalesInvoiceNumRangeFID")]         public int DefSalesInvoiceNumRangeFID { get; private set; }
        [Map("defPurchaseManualNumRangeFID")]       public int DefPurchaseManualNumRangeFID { get; private set; }
        [Map("defSalesManualNumRangeFID")]          public int DefSalesManualNumRangeFID { get; private set; }
        [Map("defPurchasePaymentRunNumRangeFID")]   public int DefPurchasePaymentRunNumRangeFID { get; private set; }
        [Map("defSalesPaymentRunNumRangeFID")]      public int DefSalesPaymentRunNumRangeFID { get; private set; }
        [Map("defESRPaymentNumRangeFID")]           public int DefESRPaymentNumRangeFID { get; private set; }

        /// <summary>
        /// The CurrNum values follow the same nine prefixes in the same order, so DefSimpleCurrNum
        /// pairs with DefSimpleNumRangeFID, DefESRPaymentCurrNum with DefESRPaymentNumRangeFID, and
        /// so on.
        /// </summary>
        [Map("defSimpleCurrNum")]                   public int DefSimpleCurrNum { get; private set; }
        [Map("defCompoundCurrNum")]                 public int DefCompoundCurrNum { get; private set; }
        [Map("defPurchaseInvoiceCurrNum")]          public int DefPurchaseInvoiceCurrNum { get; private set; }
        [Map("defSalesInvoiceCurrNum")]             public int DefSalesInvoiceCurrNum { get; private set; }
        [Map("defPurchaseManualCurrNum")]           public int DefPurchaseManualCurrNum { get; private set; }
        [Map("defSalesManualCurrNum")]              public int DefSalesManualCurrNum { get; private set; }
        [Map("defPurchasePaymentRunCurrNum")]       public int DefPurchasePaymentRunCurrNum { get; private set; }
        [Map("defSalesPaymentRunCurrNum")]          public int DefSalesPaymentRunCurrNum { get; private set; }
        [Map("defESRPaymentCurrNum")]               public int DefESRPaymentCurrNum { get; private set; }
    }
}
