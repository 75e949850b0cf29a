/*
 * Declares one async lookup that returns a PaymentOrderDetail picked by order number, order date
 * and payment run number together.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.PaymentOrders.DTO;

namespace Obbenix.Core.Server.Domain.PaymentOrders
{
    public interface IPaymentOrderRepository
    {
        Task<PaymentOrderDetail> GetDetails(int orderNumber, DateTime orderDate, int paymentRunNum, CancellationToken cancellationToken);
    }
}
