/*
 * Declares batch access to domain invoices: load a List by an array of Guids, save a sequence, and
 * delete by Guids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Invoices;

namespace Obbenix.Core.Application.Repositories
{
    public interface IInvoiceRepository
    {
        Task<List<Invoice>> Get(Guid[] invoiceIds, CancellationToken cancellationToken);
        Task Save(IEnumerable<Invoice> invoices, CancellationToken cancellationToken);
        Task Delete(Guid[] invoiceIds, CancellationToken cancellationToken);
    }
}
