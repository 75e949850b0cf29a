/*
 * Generates a standing order from an existing invoice used as a template. The template is loaded
 * by id, and the date range is taken from the fiscal years. The template's id, person role,
 * reference number, date, text with its invoice number, total amount and paid value are copied
 * into a StandingOrderInvoice. The domain StandingOrder builds the order from that invoice, the
 * order type, the periodicity and the recurrence count. The result is mapped to the DTO with the
 * localizer for texts.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.StandingOrders;
using Obbenix.Core.Domain.StandingOrders;
using StandingOrder = Obbenix.Core.Common.DTO.StandingOrders.StandingOrder;
using Periodicity = Obbenix.Core.Common.DTO.StandingOrders.Periodicity;
using OrderType = Obbenix.Core.Common.DTO.StandingOrders.OrderType;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Invoices;

namespace Obbenix.Core.Application.Queries.StandingOrders.Generate
{
    public class GenerateStandingOrderFromTemplateUseCase :
        IGenerateStandingOrderFromTemplateUseCase
    {
        private readonly IInvoiceRepository _repository;

        private readonly IFiscalYearsProvider _fiscalYearsProvider;

        private readonly ITextLocalizer _localizer;

        public GenerateStandingOrderFromTemplateUseCase(IInvoiceRepository repository, IFiscalYearsProvider fiscalYearsProvider,
            ITextLocalizer localizer)
        {
            _repository = repository;
            _fiscalYearsProvider = fiscalYearsProvider;
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public async Task<StandingOrder> Generate(
            Guid templateInvoiceId, OrderType orderType,
            Periodicity periodicity,
            int invoiceCount,
            CancellationToken cancellationToken)
        {
            // The repository takes a set of ids; here it is a one-element array.
            var invoices = await _repository.Get(new[] { templateInvoiceId }, cancellationToken);
            // SingleOrDefault throws if the repository returns more than one invoice for the id.
            var templateInvoice = invoices.SingleOrDefault();
            if (templateInvoice == null)
            {
                // A missing template is reported as ArgumentException, not as a null result.
                throw new ArgumentException($"Can't find invoice {templateInvoiceId}");
            }

            var dateRange = await DateRangeProvider.GetDataRange(_fiscalYearsProvider, cancellationToken);

            // The invoice text is wrapped through InvoiceText.WithPlaceHolder together with the
            // template's invoice number.
            var invoice = new StandingOrderInvoice(templateInvoice.Id, templateInvoice.PersonRole,
               templateInvoice.ReferenceNumber, templateInvoice.Date, InvoiceText.WithPlaceHolder(templateInvoice.Text, templateInvoice.InvoiceNum), templateInvoice.TotalAmount, templateInvoice.Paid);

            // DTO OrderType and Periodicity are converted to the domain types by their numeric id,
            // so the DTO enum values must match the domain ids. Recurrences.Of receives
            // invoiceCount unchanged.
            return StandingOrderMapper.Map(
                Domain.StandingOrders.StandingOrder.GenerateFromTemplate(dateRange,
                invoice, Domain.StandingOrders.OrderType.OfId((int)orderType),
                Domain.StandingOrders.Periodicity.OfId((int)periodicity),
                Recurrences.Of(invoiceCount)), _localizer);
        }
    }
}
