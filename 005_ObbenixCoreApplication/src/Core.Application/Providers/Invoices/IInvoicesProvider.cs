/*
 * Contract for searching invoices that match an InvoiceFilter and returning them as a read-only
 * list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Invoices;

namespace Obbenix.Core.Application.Providers.Invoices
{
    public interface IInvoicesProvider
    {
        Task<IReadOnlyList<Invoice>> FindInvoices(InvoiceFilter invoiceFilter, CancellationToken cancellationToken);
    }
}
