/*
 * Loads one invoice of the current client as a domain Invoice for reading. Get first projects the
 * invoice row with its payment method's account code and currency. A missing id, or an invoice of
 * another client, returns null. Otherwise it subtracts payments posted by other, non-deleted
 * transactions from the local and foreign totals to get the open balance. It also reads the
 * client's discount rounding flag and the payment term with its detail rows, then passes
 * everything to Invoice.Load with an empty position list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Domain.Invoices;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Currency = Obbenix.Core.Domain.Shared.ValueObjects.Currency;
using Date = Obbenix.Core.Domain.Shared.ValueObjects.Date;
using Invoice = Obbenix.Core.Domain.Invoices.Invoice;
using Account = Obbenix.Core.Domain.Shared.ValueObjects.Account;

namespace Obbenix.Core.Infrastructure.Repositories
{
    /// <summary>
    /// Both dependencies are required. The client accessor limits the invoice and client lookups to
    /// the current client.
    /// </summary>
    public class InvoiceRepository(ObbenixContext context, IClientContextAccessor clientContext) : IInvoiceReadOnlyRepository
    {
        private readonly ObbenixContext _context = context ?? throw new ArgumentNullException(nameof(context));
        private readonly IClientContextAccessor _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));


        // In diesem Schema ohne die Sicht InvoicePosKpi: die Rechnung des Mandanten mit Zahlungsweg (Konto, Währung),
        // Zahlungsbedingung und der Skonto-Rundung des Mandanten; der offene Rest nach den Zahlungen wie in InvoicesProvider
        // (Buchungen anderer, nicht gelöschter Belege auf die Rechnung); die Positionen braucht der Abgleich nicht (leer)
        public async Task<Invoice> Get(Guid invoiceId, CancellationToken cancellationToken)
        {
            // The projection fetches only the needed columns and reaches currency and account code
            // through the payment method navigation. FirstOrDefaultAsync yields null when no row
            // matches both the id and the client.
            var invoice = await (from i in _context.Invoices
                    where i.InvoiceID == invoiceId && i.ClientFID == _clientContext.ClientId
                    select new
                    {
                        i.InvoiceID,
                        i.InvoiceNum,
                        i.PersonRoleFID,
                        PayMethodID = i.PayMethodFID,
                        CurrencyCode = i.Paymethod.Account.Currency.IsoCode,
                        i.PayslipCode,
                        i.InvoiceDate,
                        i.Text,
                        i.TotalAmount,
                        i.PayTermFID,
                        PaymethodAccountCode = i.Paymethod.Account.CoaTreeView.code,
                        i.TotalAmountFC,
                        i.ExchangeRate,
                        CurrencyUnit = i.Paymethod.Account.Currency.Unit,
                        i.IsDeleted,
                    }).FirstOrDefaultAsync(cancellationToken);
            if (invoice == null)
                return null!;

            // Postings whose transaction is the invoice itself are excluded, so only other
            // documents count as payments. For example, a total of 1000 with postings of 400 and
            // 250 leaves 350 open.
            var paid = await _context.Postings
                    .Where(p => p.InvoiceFID == invoiceId && p.TransactionFID != p.InvoiceFID && !p.Transaction.IsDeleted)
                    .Select(p => new { p.Amount, p.FcAmount })
                    .ToListAsync(cancellationToken);
            decimal notConfirmedBalance = invoice.TotalAmount - paid.Sum(p => p.Amount);
            decimal fcNotConfirmedBalance = invoice.TotalAmountFC - paid.Sum(p => p.FcAmount);
            // A missing client row makes FirstOrDefaultAsync return false for this bool.
            bool isDiscountSwissRounded = await _context.Clients.Where(c => c.ClientID == _clientContext.ClientId)
                    .Select(c => c.isDiscountSwissRounded).FirstOrDefaultAsync(cancellationToken);
            // The code is trimmed once and reused for the account currency and both amount
            // builders. A null code stays null.
            string currencyCode = invoice.CurrencyCode?.Trim();
            // Zahlungsbedingung (die Rechnung kann ohne sein: payTermFID -1)
            var payTerm = await _context.PayTerms.Where(t => t.PayTermID == invoice.PayTermFID).FirstOrDefaultAsync(cancellationToken);
            // With no matching term, payTerm is null and the detail list is empty, so the
            // PaymentTerm below gets an empty code, zero due days and no discount steps.
            var payTermDetails = await _context.PayTermDetails.Where(d => d.PayTermFID == invoice.PayTermFID).ToListAsync(cancellationToken);

            // The open balance is built without an exchange rate, only the currency unit. The flag
            // after IsDeleted is true only when the local open balance is exactly zero. The
            // foreign balance is not checked for it.
            return Invoice.Load(
                        invoice.InvoiceID,
                        PersonRole.OfId(invoice.PersonRoleFID),
                        invoice.InvoiceNum,
                        new PaymentMethod(invoice.PayMethodID, new Account(invoice.PaymethodAccountCode?.Trim(), Currency.Of(currencyCode))),
                        invoice.PayslipCode,
                        (Date)invoice.InvoiceDate,
                        invoice.Text,
                        AccountingAmountBuilder.Create().
                            WithAmount(invoice.TotalAmount).
                            WithForeignAmount(invoice.TotalAmountFC).
                            OfCurrency(currencyCode).
                            WithExchangeRate(invoice.ExchangeRate, (int)invoice.CurrencyUnit).
                            Build(),
                        AccountingAmountBuilder.Create().
                            WithAmount(notConfirmedBalance).
                            WithForeignAmount(fcNotConfirmedBalance).
                            OfCurrency(currencyCode).
                            WithExchangeRate(null, (int)invoice.CurrencyUnit).
                            Build(),
                        isDiscountSwissRounded,
                        new PaymentTerm(
                            invoice.PayTermFID,
                            payTerm?.Code ?? string.Empty,
                            payTerm?.DueDays ?? 0,
                            payTermDetails.Select(pd => new PaymentTermDetail(pd.WithinDays, pd.Discount))),
                        invoice.IsDeleted,
                        notConfirmedBalance == 0,
                        new List<InvoicePosition>());
        }
    }
}
