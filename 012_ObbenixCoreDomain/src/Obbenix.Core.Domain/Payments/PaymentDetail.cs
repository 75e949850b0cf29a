/*
 * Mutable record of one invoice payment in foreign and local currency, with a foreign discount and
 * write-off. The setters are internal so that Payment.ChangeAmounts can rebalance it.
 */
using System;

namespace Obbenix.Core.Domain.Payments
{
    public class PaymentDetail
    {
        /// <summary>
        /// Uses the same amount for foreign and local pay, with no discount or write-off: (id, 50)
        /// gives FcPayAmount 50 and PayAmount 50.
        /// </summary>
        public PaymentDetail(Guid invoiceId, decimal payAmount)
        :this(invoiceId, payAmount, decimal.Zero, decimal.Zero, payAmount)
        {

        }

        public PaymentDetail(Guid invoiceId, decimal fcPayAmount, decimal fcDiscount, decimal fcWriteOff, decimal payAmount)
        {
            InvoiceId = invoiceId;
            FcPayAmount = fcPayAmount;
            PayAmount = payAmount;
            FcDiscount = fcDiscount;
            FcWriteOff = fcWriteOff;
        }

        public decimal FcPayAmount { get; internal set; }

        public decimal PayAmount { get; internal set; }

        public decimal FcDiscount { get; internal set; }

        public decimal FcWriteOff { get; internal set; }

        public Guid InvoiceId { get; internal set; }
    }
}
