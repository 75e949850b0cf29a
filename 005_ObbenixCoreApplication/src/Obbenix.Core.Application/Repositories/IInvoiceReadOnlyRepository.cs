/*
 * Declares reading a single domain Invoice by its Guid, with no write operations.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Invoices;

namespace Obbenix.Core.Application.Repositories
{
    public interface IInvoiceReadOnlyRepository
    {
        Task<Invoice> Get(Guid invoiceId, CancellationToken cancellationToken);
    }
}
