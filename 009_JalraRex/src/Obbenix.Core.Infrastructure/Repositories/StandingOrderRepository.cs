/*
 * Translates standing orders between the EF Core persistence model and the domain StandingOrder,
 * with every query limited to the current client from IClientContextAccessor. Reads load an order
 * with its currency and linked invoices, then query InvoiceBalances to mark which linked invoices
 * have a balance row. Domain amounts fall back to the client's default currency when the order has
 * none. Writes resolve a currency id from the ISO code, replace the whole set of invoice links,
 * save, and then reload through GetById so callers get the same shape a normal read returns.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.StandingOrders;
using Obbenix.Core.Infrastructure.Extensions;
using Obbenix.Core.Infrastructure.Model;
using InvoiceText = Obbenix.Core.Domain.StandingOrders.InvoiceText;
using Recurrences = Obbenix.Core.Domain.StandingOrders.Recurrences;
using StandingOrder = Obbenix.Core.Domain.StandingOrders.StandingOrder;
using StandingOrderInvoice = Obbenix.Core.Domain.StandingOrders.StandingOrderInvoice;

namespace Obbenix.Core.Infrastructure.Repositories
{
    /// <summary>
    /// Repository implementation backed by ObbenixContext; each public method calls
    /// SaveChangesAsync itself rather than leaving it to the caller.
    /// </summary>
    public class StandingOrderRepository : IStandingOrderRepository
    {
        private readonly ObbenixContext _context;
        /// <summary>
        /// Supplies ClientId, which every query here filters on, including the default-currency and
        /// currency lookups.
        /// </summary>
        private readonly IClientContextAccessor _clientContext;

        public StandingOrderRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// SingleAsync throws when no order with this id belongs to the current client, so deleting
        /// another client's order fails instead of doing nothing.
        /// </summary>
        public async Task Delete(int id, CancellationToken cancellationToken)
        {
            var standingOrder = await _context.StandingOrders
                .Include(s => s.StandingOrderInvoices)
                .SingleAsync(s => s.StandingOrderID == id && s.ClientFID == _clientContext.ClientId, cancellationToken);

            // Invoice links are removed from the tracked collection before the order is marked for
            // deletion, and both changes are sent in the one SaveChangesAsync call.
            standingOrder.StandingOrderInvoices.Clear();
            _context.StandingOrders.Remove(standingOrder);

            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<IEnumerable<StandingOrder>> GetAll(CancellationToken cancellationToken)
        {
            // The client's default row supplies the fallback currency below; SingleAsync throws if
            // the client has none or more than one.
            var clientDefault = await _context.IsDefault
                .Include(d => d.DefaultCurrency)
                .SingleAsync(d => d.ClientFID == _clientContext.ClientId, cancellationToken);

            var standingOrders = await _context.StandingOrders
                .Include(s => s.Currency)
                .Include(s => s.StandingOrderInvoices)   
                .ThenInclude(si => si.Invoice)
                .Where(s => s.ClientFID == _clientContext.ClientId)
                .ToListAsync(cancellationToken);

            // This stays a deferred sequence over the already loaded orders and is only enumerated
            // when the balance query below is translated.
            var invoiceIds = standingOrders.SelectMany(s => s.StandingOrderInvoices.Select(i => i.InvoiceFID));

            // Only invoice ids that have at least one balance row come back; a repeated id does no
            // harm because it is only used with Contains.
            var balances = await _context.InvoiceBalances
                .Select(i => i.invoiceFID)                    
                .Where(i => invoiceIds.Contains(i))
                .ToListAsync(cancellationToken);

            var balancesInvoiceIds = balances;

            return standingOrders.Select(s =>
            {
                var invoiceItems = new List<Domain.StandingOrders.StandingOrderInvoice>();
                // The order amount is built without an exchange rate, unlike the invoice amounts
                // below, and uses the client default currency when the order has no currency row.
                var amount = AccountingAmountBuilder.Create()
                    .WithAmount(s.Amount)
                    .WithForeignAmount(s.AmountFc)
                    .OfCurrency(s.Currency?.IsoCode ?? clientDefault.DefaultCurrency.IsoCode)
                    .Build();

                // Each invoice amount is tagged with the order's currency code, not one read from
                // the invoice.
                foreach (var item in s.StandingOrderInvoices.ToList())
                {
                    var invoiceAmount = AccountingAmountBuilder.Create()
                        .WithAmount(item.Invoice.TotalAmount)
                        .WithForeignAmount(item.Invoice.TotalAmountFC)
                        .WithExchangeRate(item.Invoice.ExchangeRate)
                        .OfCurrency(s.Currency?.IsoCode ?? clientDefault.DefaultCurrency.IsoCode)
                        .Build();
                    // The final flag is true only when the invoice id was found among the balance
                    // rows, e.g. ids [5, 9] with a balance only for 9 give false for 5 and true
                    // for 9.
                    invoiceItems.Add(new StandingOrderInvoice(item.InvoiceFID, PersonRole.OfId(item.Invoice.PersonRoleFID),
                        item.Invoice.PayslipCode, item.Invoice.InvoiceDate, InvoiceText.Of(item.Invoice.Text), invoiceAmount,
                        balancesInvoiceIds.Contains(item.InvoiceFID)));
                }

                // Invoice items are passed sorted by date, oldest first.
                return StandingOrder.Load(s.StandingOrderID, OrderType.OfId(s.OrderType), PersonRole.OfIsDebit(s.IsDebit),
                    s.Name, amount,
                    s.StartDate, Periodicity.OfId(s.Periodicity), Recurrences.Of(s.Recurrence), invoiceItems.OrderBy(i => i.Date).ToArray());
            })
            .ToList();
        }

        /// <summary>
        /// Returns null when no order with this id belongs to the current client, but the default
        /// lookup before it still throws if the client has no default row.
        /// </summary>
        public async Task<StandingOrder> GetById(int id, CancellationToken cancellationToken)
        {
            var clientDefault = await _context.IsDefault
                .Include(d => d.DefaultCurrency)
                .SingleAsync(d => d.ClientFID == _clientContext.ClientId, cancellationToken);

            var standingOrder = await _context.StandingOrders
                .Include(s => s.Currency)
                .Include(s => s.StandingOrderInvoices)
                .ThenInclude(si => si.Invoice)                
                .Where(s => s.StandingOrderID == id && s.ClientFID == _clientContext.ClientId)
                .SingleOrDefaultAsync(cancellationToken);

            if (standingOrder == null)
                return null;

            // This is materialized here, unlike GetAll, because there is only one order's links to
            // collect.
            var invoiceIds = standingOrder.StandingOrderInvoices.Select(i => i.InvoiceFID).ToList();

            var balances = await _context.InvoiceBalances
                .Select(i => i.invoiceFID)                    
                .Where(i => invoiceIds.Contains(i))
                .ToListAsync(cancellationToken);

            var invoiceItems = new List<Domain.StandingOrders.StandingOrderInvoice>();

            foreach (var item in standingOrder.StandingOrderInvoices)
            {
                var invoiceAmount = AccountingAmountBuilder.Create()
                .WithAmount(item.Invoice.TotalAmount)
                .WithForeignAmount(item.Invoice.TotalAmountFC)
                .WithExchangeRate(item.Invoice.ExchangeRate)
                .OfCurrency(standingOrder.Currency?.IsoCode ?? clientDefault.DefaultCurrency.IsoCode)
                .Build();

                invoiceItems.Add(new StandingOrderInvoice(item.InvoiceFID, PersonRole.OfId(item.Invoice.PersonRoleFID),
                    item.Invoice.PayslipCode, item.Invoice.InvoiceDate, InvoiceText.Of(item.Invoice.Text), invoiceAmount,
                    balances.Contains(item.InvoiceFID)));
            }

            var amount = AccountingAmountBuilder.Create()
                .WithAmount(standingOrder.Amount)
                .WithForeignAmount(standingOrder.AmountFc)
                .OfCurrency(standingOrder.Currency?.IsoCode ?? clientDefault.DefaultCurrency.IsoCode)
                .Build();

            return StandingOrder.Load(standingOrder.StandingOrderID,
                    OrderType.OfId(standingOrder.OrderType), PersonRole.OfIsDebit(standingOrder.IsDebit),
                    standingOrder.Name, amount,
                    standingOrder.StartDate, Periodicity.OfId(standingOrder.Periodicity), 
                    Recurrences.Of(standingOrder.Recurrence), invoiceItems.OrderBy(i => i.Date).ToArray());
        }

        /// <summary>
        /// Resolves a currency id by ISO code within the current client. When no such row exists,
        /// it returns the client's default currency id instead, so an unknown code such as "XYZ" is
        /// saved with the default currency rather than rejected.
        /// </summary>
        private async Task<int> GetCurrencyId(string code, CancellationToken cancellationToken)
        {
            var currency = await _context.Currencies.SingleOrDefaultAsync(c => c.IsoCode == code && c.clientFID == _clientContext.ClientId);

            if (currency != null)
                return currency.CurrencyID;

            var clientDefault = await _context.IsDefault.SingleAsync(d => d.ClientFID == _clientContext.ClientId, cancellationToken);

            return clientDefault.DefCurrencyFID;
        }

        public async Task<StandingOrder> Insert(StandingOrder standingOrder, CancellationToken cancellationToken)
        {
            // The currency id is resolved before the entity is built, so a missing default row
            // throws before anything is added to the context.
            var currencyID = await GetCurrencyId(standingOrder.Amount.CurrencyAmount.Currency.Code, cancellationToken);

            var so = new Model.StandingOrder
            {
                Amount = standingOrder.Amount.Value,
                AmountFc = standingOrder.Amount.CurrencyAmount.Value,
                ExchangeRate = standingOrder.Amount.CurrencyAmount.ExchangeRate.Rate,
                Periodicity = standingOrder.Periodicity.Id,
                ClientFID = _clientContext.ClientId,
                Recurrence = standingOrder.Recurrences.Count,
                StartDate = ((DateTime)standingOrder.StartDate).GetSqlSafeValue(),
                Name = standingOrder.Name,
                IsDebit = standingOrder.PersonRole.IsDebit,
                OrderType = standingOrder.OrderType.Id,
                CurrencyFID = currencyID,
            };

            // Only the invoice ids are written as links; invoice details stay in their own rows
            // and are read back through the links.
            so.StandingOrderInvoices = new List<Model.StandingOrderInvoice>();

            foreach (var item in standingOrder.GetInvoiceItems())
            {
                so.StandingOrderInvoices.Add(new Model.StandingOrderInvoice
                {
                    InvoiceFID = item.InvoiceId,
                });
            }

            // The key generated on save is read from so.StandingOrderID and used to reload the
            // order, so the result carries balance flags and the currency fallback like any other
            // read.
            await _context.StandingOrders.AddAsync(so);
            await _context.SaveChangesAsync(cancellationToken);

            return await GetById(so.StandingOrderID, cancellationToken);
        }

        public async Task<StandingOrder> Update(StandingOrder standingOrder, CancellationToken cancellationToken)
        {
            var currencyID = await GetCurrencyId(standingOrder.Amount.CurrencyAmount.Currency.Code, cancellationToken);

            // The lookup also filters on the client, so an order id from another client is not
            // found here.
            var so = await _context.StandingOrders
                .Include(s => s.StandingOrderInvoices)
                .SingleOrDefaultAsync(s => s.StandingOrderID == standingOrder.Id && s.ClientFID == _clientContext.ClientId, cancellationToken);

            // Existing links are cleared and rebuilt from the domain's invoice items, so the saved
            // set is exactly what the domain object holds; dropping an invoice there removes its
            // link here.
            so.StandingOrderInvoices.Clear();

            so.Amount = standingOrder.Amount.Value;
            so.AmountFc = standingOrder.Amount.CurrencyAmount.Value;
            so.ExchangeRate = standingOrder.Amount.CurrencyAmount.ExchangeRate.Rate;
            so.Periodicity = standingOrder.Periodicity.Id;
            so.ClientFID = _clientContext.ClientId;
            so.Recurrence = standingOrder.Recurrences.Count;
            so.StartDate = ((DateTime)standingOrder.StartDate).GetSqlSafeValue();
            so.Name = standingOrder.Name;
            so.IsDebit = standingOrder.PersonRole.IsDebit;
            so.OrderType = standingOrder.OrderType.Id;
            so.CurrencyFID = currencyID;

            
            foreach (var item in standingOrder.GetInvoiceItems())
            {
                so.StandingOrderInvoices.Add(new Model.StandingOrderInvoice
                {
                    InvoiceFID = item.InvoiceId,
                });
            }

            // Scalar changes and the rebuilt link collection are saved together, then the order is
            // reloaded so the returned object matches what a fresh GetById would give.
            _context.StandingOrders.Update(so);
            await _context.SaveChangesAsync(cancellationToken);

            return await GetById(so.StandingOrderID, cancellationToken);
        }

    }
}
