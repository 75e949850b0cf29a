/*
 * Payment order detail that carries only the id of its payment run.
 */
using System;

namespace Obbenix.Core.Server.Domain.PaymentOrders.DTO
{
    public class PaymentOrderDetail
    {
        public Guid PaymentRunId { get; set; }
        
    }
}
