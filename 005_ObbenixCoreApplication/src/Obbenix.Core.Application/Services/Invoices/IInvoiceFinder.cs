/*
 * Declares an async, cancellable lookup that returns one Invoice matching a filter under given
 * payment settings and a preferred finder.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.Invoices;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Services.Invoices.Dto;

namespace Obbenix.Core.Application.Services.Invoices
{
    public interface IInvoiceFinder
    {
        Task<Invoice> FindInvoice(InvoicePaymentSettings settings, InvoiceFilter invoiceFilter, PreferredInvoiceFinder prefferedInvoiceFinder, CancellationToken cancellationToken);
    }
}
