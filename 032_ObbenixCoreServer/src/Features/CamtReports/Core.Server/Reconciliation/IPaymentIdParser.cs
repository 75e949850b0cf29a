/*
 * Parses an order id string into an order number, date, payment number and transaction number.
 */
using System;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public interface IPaymentIdParser
    {
        void Parse(string orderId, out int orderNumber, out DateTime OrderDate, out int paymentNum, out int transactionNum);
    }
}
