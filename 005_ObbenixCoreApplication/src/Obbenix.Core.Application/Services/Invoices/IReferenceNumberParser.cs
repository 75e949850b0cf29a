/*
 * Declares turning a reference number string into the InvoiceFilter that
 * IInvoiceFinder.FindInvoice accepts, using payment settings and a person role.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Services.Invoices.Dto;

namespace Obbenix.Core.Application.Services.Invoices
{
    public interface IReferenceNumberParser
    {
        InvoiceFilter CreateFilter(InvoicePaymentSettings referenceNumberSettings, PersonRole personRole, string referenceNumber);
    }
}
