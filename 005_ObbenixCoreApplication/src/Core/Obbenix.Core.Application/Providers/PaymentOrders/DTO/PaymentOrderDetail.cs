/*
 * Payment order detail that holds only the Guid of its payment run.
 */
using System;

namespace Obbenix.Core.Application.Providers.PaymentOrders.DTO
{
    public class PaymentOrderDetail
    {
        public Guid PaymentRunId { get; set; }
    }
}
