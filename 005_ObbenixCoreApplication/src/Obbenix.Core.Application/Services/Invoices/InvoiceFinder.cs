/*
 * Finds one invoice that matches a filter. When the filter has a reference number, the parser
 * builds a new filter from that number, and the preferred-invoice finder is told to accept any
 * match. Without a reference number, the caller's filter is used as it is. The provider's results
 * go to the preferred finder, which picks one invoice, and the invoice with that id is returned. A
 * null provider result gives null, and so does a reference-number parse failure.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Services.Invoices.Dto;
using Obbenix.Core.Common.DTO.Invoices;

namespace Obbenix.Core.Application.Services.Invoices
{
    public class InvoiceFinder : IInvoiceFinder
    {
        private readonly ILogger<InvoiceFinder> _logger;
        private readonly IInvoicesProvider _invoicesProvider;
        private readonly IReferenceNumberParser _parser;

        public InvoiceFinder(
            IInvoicesProvider invoicesProvider,
            IReferenceNumberParser parser,
            ILogger<InvoiceFinder> logger)
        {
            _invoicesProvider = invoicesProvider ?? throw new ArgumentNullException(nameof(invoicesProvider));
            _parser = parser ?? throw new ArgumentNullException(nameof(parser));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<Invoice> FindInvoice(
            InvoicePaymentSettings settings,
            InvoiceFilter invoiceFilter,
            PreferredInvoiceFinder prefferedInvoiceFinder,
            CancellationToken cancellationToken)
        {
            try
            {
                var returnIfAny = false;

                var invoiceFilterChanged = invoiceFilter;

                if (!string.IsNullOrWhiteSpace(invoiceFilter.ReferenceNumber))
                {
                    // The parsed filter replaces the caller's filter, so the caller's value date
                    // is copied onto it on the next line.
                    invoiceFilterChanged = _parser.CreateFilter(settings, invoiceFilter.PersonRole, invoiceFilter.ReferenceNumber);
                    invoiceFilterChanged.ValueDate = invoiceFilter.ValueDate;
                    returnIfAny = true;
                }

                var invoices = (await _invoicesProvider.FindInvoices(invoiceFilterChanged, cancellationToken)
                    .ConfigureAwait(false))?.ToArray();

                // When the provider returns null, the method returns null instead of asking the
                // preferred finder.
                if (invoices == null) return null;

                // Reference number, party name and amounts come from the caller's filter, not from
                // the parsed one.
                var preffredInvoice = prefferedInvoiceFinder
                    .GetPreferredPaymentDetail(
                        invoices,
                        invoiceFilter.ReferenceNumber,
                        invoiceFilter.PartyName,
                        invoiceFilter.AmountFc,
                        invoiceFilter.Amount,
                        returnIfAny);

                // SingleOrDefault throws if more than one returned invoice carries the chosen id.
                return invoices.Where(i => i.InvoiceId == preffredInvoice?.InvoiceId).SingleOrDefault();
            }
            catch (ReferenceNumberParserExeption)
            {
                // A reference number the parser cannot handle counts as "no invoice found".
                return null;
            }
        }
    }
}
