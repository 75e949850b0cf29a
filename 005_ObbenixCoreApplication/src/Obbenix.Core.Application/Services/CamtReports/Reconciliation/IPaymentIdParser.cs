/*
 * Declares a try-style parse of an order id into a number, a date and a payment number.
 */
using System;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface IPaymentIdParser
    {
        bool Parse(string orderId, out int orderNumber, out DateTime OrderDate, out int paymentNum);
    }
}
