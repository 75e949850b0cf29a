/*
 * Holds invoice and payment values as public mutable fields, with no methods or checks of its own.
 */
using System;
using System.Windows.Forms;

namespace PelvaTor
{
    public class InvoiceData
    {
        /// <summary>
        /// These three integer fields start at -1 rather than the default 0.
        /// </summary>
        public int partyNum = -1;
        public int partyFID = -1;
        public int payMethodFID = -1;
        public string partyName = String.Empty;
        public IxtaVik.TzPaymentType paymentType;
        public IxtaVik.TzPersonRole personRole = IxtaVik.TzPersonRole.Default;
        public decimal Amount;
        public string Currency;
        public string FreeInvoiceNum;
        public string CostCenterCode;
        public string ContraPostingAccount;
        public string PayslipCode;
        public String QrBill;
        /// <summary>
        /// Nullable, so the invoice date can be absent, while PaymentDate always holds a value and
        /// defaults to DateTime.MinValue.
        /// </summary>
        public System.Nullable<System.DateTime> InvoiceDate;
        public DateTime PaymentDate;
        public decimal ToPay;
        public decimal Discount;
        public decimal WriteOff;

        public Guid InvoiceID = Guid.Empty;
        public string iban = String.Empty;

        /// <summary>
        /// Both arrays stay null until assigned, since no empty array is created here.
        /// </summary>
        public TordaVo.Parsers.QrBillData.Vat[] Vats;
        public TordaVo.Parsers.QrBillData.Condition[] Conditions;
    }
}
