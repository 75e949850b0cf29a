/*
 * Contract for loading the details of one payment order, identified by its order number, order
 * date and payment run number together.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.PaymentOrders.DTO;

namespace Obbenix.Core.Application.Providers.PaymentOrders
{
    public interface IPaymentOrdersProvider
    {
        Task<PaymentOrderDetail> GetDetails(
            int orderNumber,
            DateTime orderDate,
            int paymentRunNum,
            CancellationToken cancellationToken);
        }
}
