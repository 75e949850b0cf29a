/*
 * Creates a continuation of an existing standing order, together with fresh invoices for it. The
 * order is loaded and continued into the date range taken from the fiscal years provider. One new
 * invoice is built per invoice item of the continued order, copied from the original order's
 * template invoice. Each item gets its new invoice's id. Invoices are saved before the new order
 * is inserted, and the inserted order is mapped to a DTO with the localizer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.StandingOrders;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Invoices;
using Obbenix.Core.Domain.StandingOrders;

namespace Obbenix.Core.Application.Commands.StandingOrders.Clone
{
	/// <summary>
	/// Only the localizer is null-checked at construction; the other dependencies are stored as
	/// given.
	/// </summary>
	public class CloneStandingOrderUseCase : ICloneStandingOrderUseCase
	{
		private readonly IStandingOrderRepository _standingOrderRepository;
		private readonly IInvoiceRepository _invoiceRepository;
		private readonly IFiscalYearsProvider _fiscalYearsProvider;
		private readonly ITextLocalizer _localizer;

		public CloneStandingOrderUseCase(IStandingOrderRepository standingOrderRepository, IInvoiceRepository invoiceRepository, IFiscalYearsProvider fiscalYearsProvider, ITextLocalizer localizer)
		{
			_standingOrderRepository = standingOrderRepository;
			_invoiceRepository = invoiceRepository;
			_fiscalYearsProvider = fiscalYearsProvider;
			_localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
		}


		public async Task<Obbenix.Core.Common.DTO.StandingOrders.StandingOrder> Clone(int standingOrderId, CancellationToken cancellationToken)
		{
			var templateStandingOrder = await _standingOrderRepository.GetById(standingOrderId,
				cancellationToken);
			// An unknown id ends in a plain Exception, not a null result.
			if (templateStandingOrder == null)
			{
				throw new Exception($"Standing Order id: {standingOrderId} not found");
			}
			var dateRange = await DateRangeProvider.GetDataRange(_fiscalYearsProvider, cancellationToken);

			// Continue produces the new order for the fiscal date range, and its invoice items
			// decide how many invoices get created.
			var newStandingOrder = templateStandingOrder.Continue(dateRange);
			var invoices = new List<Invoice>();
			Invoice templateInvoice = null;

			foreach (var orderInvoice in newStandingOrder.GetInvoiceItems())
			{
				// The template invoice is fetched once, on the first item, so an order without
				// items never queries the invoice repository. Single throws unless exactly one
				// invoice comes back for the template id.
				if (templateInvoice == null)
				{
					var foundInvoices = await _invoiceRepository.Get(new[] { templateStandingOrder.GetTemplateInvoice().InvoiceId }, cancellationToken);
					templateInvoice = foundInvoices.Single();
				}
				var newInvoice = Invoice.Create(Guid.NewGuid(), templateInvoice.PersonRole, templateInvoice.PaymentMethod, templateInvoice.PaymentTerm);
				foreach (var templatePosition in templateInvoice.GetPositions())
				{
					// Position texts and cost-center texts both pass through WithPlaceHolder with
					// the template invoice's number.
					var invoiceText = InvoiceText.WithPlaceHolder(templatePosition.Text, templateInvoice.InvoiceNum).Value;

					var positions = templatePosition.CostCenterPositions.Select(p =>
						new CostCenterPosition(p.CostCenterCode, p.Amount, InvoiceText.WithPlaceHolder(p.Text, templateInvoice.InvoiceNum).Value)).ToArray();

					newInvoice.AddPosition(new InvoicePosition(templatePosition.Account, templatePosition.Amount, invoiceText, positions));
				}

				newInvoice.SetDate((DateTime)orderInvoice.Date);
				newInvoice.SetText(InvoiceText.WithPlaceHolder(templateInvoice.Text, templateInvoice.InvoiceNum).Value);
				newInvoice.SetReferenceNumber(orderInvoice.ReferenceNumber);
				newInvoice.SetAmount(orderInvoice.Amount);
				invoices.Add(newInvoice);

				// The item keeps the new invoice's id, and that link is stored when the order is
				// inserted below.
				orderInvoice.InvoiceId = newInvoice.Id;
			}

			// The save call is skipped when the continued order has no invoice items.
			if (invoices.Count > 0)
			{
				await _invoiceRepository.Save(invoices, cancellationToken);
			}

			newStandingOrder = await _standingOrderRepository.Insert(newStandingOrder, cancellationToken);
			return StandingOrderMapper.Map(newStandingOrder, _localizer);
		}
	}
}
