/*
 * Creates or updates a standing order and the invoices it generates, then returns the order's id.
 * The DTO's invoice lines are mapped to domain items and an accounting amount is built. A new
 * order is created from these; an existing order is loaded and reset with them. Each item then
 * becomes an invoice. An empty id clones the template invoice. A set id loads that invoice, unless
 * another standing order already links it. Invoices are saved before the order is inserted or
 * updated. Unpaid invoices that the order held before but no longer links are deleted last.
 */
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.StandingOrders;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Invoices;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Periodicity = Obbenix.Core.Domain.StandingOrders.Periodicity;
using OrderType = Obbenix.Core.Domain.StandingOrders.OrderType;
using StandingOrderInvoice = Obbenix.Core.Domain.StandingOrders.StandingOrderInvoice;

namespace Obbenix.Core.Application.Commands.StandingOrders.Save
{
    public class SaveStandingOrderUseCase : ISaveStandingOrderUseCase
    {
        private readonly IStandingOrderRepository _standingOrderRepository;
        private readonly IInvoiceRepository _invoiceRepository;
        private readonly ITextLocalizer _localizer;

        public SaveStandingOrderUseCase(IStandingOrderRepository standingOrderRepository, IInvoiceRepository invoiceRepository, ITextLocalizer localizer)
        {
            _standingOrderRepository = standingOrderRepository;
            _invoiceRepository = invoiceRepository;
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        }

        public async Task<int> Save(global::Obbenix.Core.Common.DTO.StandingOrders.StandingOrder standingOrderDto, CancellationToken cancellationToken)
        {
            // Each DTO invoice line becomes a domain item. These items go into Create or Reset and
            // are read back through GetInvoiceItems in the loop below.
            StandingOrderInvoice[]? items = standingOrderDto.Invoices.Select(i => StandingOrderMapper.Map(i, _localizer)).ToArray();

            AccountingAmount? amount = AccountingAmountBuilder.Create()
            .WithAmount(standingOrderDto.Amount)
            .WithForeignAmount(standingOrderDto.ForeignAmount)
            .OfCurrency(standingOrderDto.CurrencyCode)
            .Build();

            // A DTO without an Id counts as new. This flag later chooses between Insert and
            // Update. For a new order it also leaves initialInvoiceId empty, so no invoice is
            // deleted.
            bool isNewStandingOrder = !standingOrderDto.Id.HasValue;
            List<Guid> initialInvoiceId = new List<Guid>();
            global::Obbenix.Core.Domain.StandingOrders.StandingOrder? standingOrder;

            if (isNewStandingOrder)
            {
                standingOrder = global::Obbenix.Core.Domain.StandingOrders.StandingOrder.Create(
                    OrderType.OfId((int)standingOrderDto.OrderType),
                    PersonRole.OfIsDebit(standingOrderDto.IsDebit),
                    Periodicity.OfId((int)standingOrderDto.Periodicity),
                    Recurrences.Of(standingOrderDto.Recurrences),
                    standingOrderDto.Name,
                    standingOrderDto.StartDate,
                    amount,
                    items);
            }
            else
            {
                standingOrder = await _standingOrderRepository.GetById(standingOrderDto.Id.Value, cancellationToken);

                if (standingOrder is null)
                {
                    // A missing order stops the save with a plain Exception before any invoice or
                    // order is written.
                    throw new Exception($"Standing Order id: {standingOrderDto.Id.Value} not found");
                }

                // These ids are captured before Reset replaces the items. They are the unpaid
                // invoices from the old items, and they become candidates for deletion once the
                // new links are known.
                initialInvoiceId = standingOrder.GetInvoiceItems().Where(i => !i.Paid).Select(i => i.InvoiceId).ToList();

                standingOrder.Reset(
                    OrderType.OfId((int)standingOrderDto.OrderType),
                    PersonRole.OfIsDebit(standingOrderDto.IsDebit),
                    Periodicity.OfId((int)standingOrderDto.Periodicity),
                    Recurrences.Of(standingOrderDto.Recurrences),
                    standingOrderDto.Name,
                    standingOrderDto.StartDate,
                    amount,
                    items
                 );
            }

            // The template invoice is fetched at most once, and only if some item needs a new
            // invoice.
            Invoice? templateInvoice = null;
            List<Invoice> invoices = new List<Invoice>();
            HashSet<Guid> linkedInvoices = new HashSet<Guid>();
            // This set is filled on the first loop pass and then reused. It holds the invoice ids
            // of every other standing order, so an item cannot link an invoice that another order
            // already references.
            HashSet<Guid>? otherSoInvoices = null;

            foreach (StandingOrderInvoice orderInvoice in standingOrder.GetInvoiceItems())
            {
                Invoice invoice;

                if(otherSoInvoices == null)
                {
                    // GetAll runs only on the first pass. An order with no invoice items never
                    // calls it.
                    var existingSo = await _standingOrderRepository.GetAll(cancellationToken);

                    otherSoInvoices = new HashSet<Guid>(existingSo.Where(s => s.Id != standingOrder.Id).SelectMany(s => s.GetInvoiceItems()).Select(i => i.InvoiceId));
                }

                // Guid.Empty marks an item that has no invoice yet, so a new invoice is built from
                // the template invoice.
                if (orderInvoice.InvoiceId == Guid.Empty)
                {
                    if (templateInvoice is null)
                    {
                        List<Invoice> r = await _invoiceRepository.Get(new[] { standingOrder.GetTemplateInvoice().InvoiceId }, cancellationToken);
                        // Single throws if the template id matches no invoice or more than one.
                        templateInvoice = r.Single();
                    }

                    // The new invoice gets a fresh Guid and copies the person role, payment method
                    // and payment term from the template. The template's total amount is set here
                    // but replaced by the item's amount further down.
                    invoice = Invoice.Create(Guid.NewGuid(), templateInvoice.PersonRole, templateInvoice.PaymentMethod, templateInvoice.PaymentTerm);

                    invoice.SetAmount(templateInvoice.TotalAmount);

                    foreach (InvoicePosition position in templateInvoice.GetPositions())
                    {
                        // Position texts and cost center texts pass through
                        // InvoiceText.WithPlaceHolder with the template's invoice number.
                        // Accounts, cost center codes and amounts are copied unchanged.
                        string positionText = InvoiceText.WithPlaceHolder(position.Text, templateInvoice.InvoiceNum).Value;
                        CostCenterPosition[] costCenterPositions = position.CostCenterPositions.Select(p => new CostCenterPosition(p.CostCenterCode,
                                                                                                                p.Amount,
                                                                                                                InvoiceText.WithPlaceHolder(p.Text, templateInvoice.InvoiceNum).Value)).ToArray();

                        invoice.AddPosition(new InvoicePosition(position.Account, position.Amount, positionText, costCenterPositions));
                    }
                }
                else
                {
                    // Linking an invoice that another standing order already references is
                    // rejected with a localized message. No invoice has been saved at that point.
                    if (otherSoInvoices.Contains(orderInvoice.InvoiceId))
                    {
                        throw new Exception(_localizer.Localize("ID_STANDING_ORDER_CANT_USE_LINKED_INVOICE"));
                    }

                    // Recording the id here keeps this invoice out of the deletion list built
                    // after the loop.
                    linkedInvoices.Add(orderInvoice.InvoiceId);

                    invoice = (await _invoiceRepository.Get(new[] { orderInvoice.InvoiceId }, cancellationToken)).Single();
                }

                // Both branches receive the item's date, text, reference number and amount. These
                // override whatever the template or the loaded invoice held.
                invoice.SetDate(orderInvoice.Date);
                invoice.SetText(orderInvoice.Text.Value);
                invoice.SetReferenceNumber(orderInvoice.ReferenceNumber);
                invoice.SetAmount(orderInvoice.Amount);

                invoices.Add(invoice);

                // Writing the id back into the item means the order stores the new invoice's Guid
                // when it is inserted or updated below.
                orderInvoice.InvoiceId = invoice.Id;
            }

            if (invoices.Count > 0)
            {
                // Runs before Insert or Update. If saving the invoices fails, the order is not
                // written.
                await _invoiceRepository.Save(invoices, cancellationToken);
            }

            if (isNewStandingOrder)
            {
                standingOrder = await _standingOrderRepository.Insert(standingOrder, cancellationToken);
            }
            else
            {
                standingOrder = await _standingOrderRepository.Update(standingOrder, cancellationToken);
            }

            // Example: the old unpaid ids are {A, B}, and the new items link A and add one blank
            // item. linkedInvoices is then {A}, so only B is deleted. The newly created invoice
            // was never in initialInvoiceId.
            Guid[] invoiceIdsToRemove = initialInvoiceId.Where(id => !linkedInvoices.Contains(id)).ToArray();

            if (invoiceIdsToRemove.Length > 0)
            {
                await _invoiceRepository.Delete(invoiceIdsToRemove, cancellationToken);
            }

            // The id comes from the order returned by Insert or Update, so a newly created order
            // reports its stored id.
            return standingOrder.Id;
        }
    }
}
