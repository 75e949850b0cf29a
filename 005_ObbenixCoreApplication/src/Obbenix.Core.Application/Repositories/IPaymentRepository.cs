/*
 * Declares storing a domain Payment and reading one back by Guid; Add returns a Payment rather
 * than a bare Task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Payments;

namespace Obbenix.Core.Application.Repositories
{
    public interface IPaymentRepository
    {
        Task<Payment> Add(Payment payment, CancellationToken cancellationToken);
        Task<Payment> Get(Guid paymentId, CancellationToken cancellationToken);
    }
}
