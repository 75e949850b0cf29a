/*
 * Finds the current client's invoices that match a filter and returns each one with its remaining
 * amount and its cash discount. FindInvoices builds a query that always limits by client,
 * not-deleted and person role. Each filled-in criterion then adds one more exact-match condition,
 * and all conditions must hold. SelectInvoices runs that query and loads, in two more queries, the
 * payment postings and the discount terms for the rows it found. It then joins these in memory,
 * one invoice at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Invoices;
using Invoice = Obbenix.Core.Common.DTO.Invoices.Invoice;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class InvoicesProvider : IInvoicesProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public InvoicesProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// A criterion is skipped when its string is null or whitespace, or when its number has no
        /// value. Otherwise it must match exactly, so there is no partial or contains search.
        /// </summary>
        public Task<IReadOnlyList<Invoice>> FindInvoices(InvoiceFilter invoiceFilter, CancellationToken cancellationToken)
        {
            var q = _context.Invoices
                            .Where(i => i.ClientFID == _clientContext.ClientId
                                     && i.IsDeleted == false
                                     && i.PersonRoleFID == invoiceFilter.PersonRole.Id);

            if (!string.IsNullOrWhiteSpace(invoiceFilter.ReferenceNumber))
            {
                q = q.Where(i => i.PayslipCode == invoiceFilter.ReferenceNumber);
            }

            if (!string.IsNullOrWhiteSpace(invoiceFilter.FreeInvoiceNumber))
            {
                q = q.Where(i => i.FreeInvoiceNum == invoiceFilter.FreeInvoiceNumber);
            }

            if (invoiceFilter.InvoiceNumber.HasValue)
            {
                q = q.Where(i => i.InvoiceNum == invoiceFilter.InvoiceNumber.Value);
            }

            if (!string.IsNullOrWhiteSpace(invoiceFilter.FreePartyNumber))
            {
                q = q.Where(i => i.Party.FreePartyNum == invoiceFilter.FreePartyNumber);
            }

            if (invoiceFilter.PartyNumber.HasValue)
            {
                q = q.Where(i => i.Party.PartyNum == invoiceFilter.PartyNumber.Value);
            }

            if (!string.IsNullOrWhiteSpace(invoiceFilter.PartyName))
            {
                // This is an equality test on NormalName, so a name fragment will not match.
                q = q.Where(i => i.Party.NormalName == invoiceFilter.PartyName);
            }

            // ValueDate is used only to choose which discount tier still applies.
            return SelectInvoices(q, invoiceFilter.ValueDate, cancellationToken);
        }

        // Die offenen Rechnungen in der Form der Aufrufer (001 Obbenix.Core.Common.DTO.Invoices.Invoice, wie 009 Paymtran und
        // 015 TzFormReconcilationPaymentRun sie bauen; die DTO-Form eines anderen Schemas mit Party/InvoiceType/Withholding und
        // den Spalten IsConfirmed/DocDate/Currency/InvoiceType/InvoicePostings am Invoice-Modell gibt es hier nicht):
        // Geschäftsjahr aus dem Beleg der Rechnung, Währung aus dem Konto des Zahlungswegs, Rest nach allen Zahlungen
        // (Buchungen anderer, nicht gelöschter Belege auf die Rechnung, bestätigt oder nicht), Skonto der Zahlungsbedingung
        // am Valutadatum
        private async Task<IReadOnlyList<Invoice>> SelectInvoices(IQueryable<Data.Model.Invoice> invoices, DateTime valueDate, CancellationToken cancellationToken)
        {
            // An invoice without a transaction gets -1 as its fiscal year, so it is not dropped
            // from the result.
            var rows = await invoices.Select(i => new
                                                 {
                                                     i.InvoiceID,
                                                     FiscalYearFID = i.Transaction != null ? i.Transaction.FiscalYearFID : -1,
                                                     i.PartyFID,
                                                     i.InvoiceDate,
                                                     i.InvoiceNum,
                                                     i.TotalAmount,
                                                     i.TotalAmountFC,
                                                     PartyName = i.Party.NormalName,
                                                     i.PayslipCode,
                                                     i.ExchangeRate,
                                                     CurrencyCode = i.Paymethod.Account.Currency.IsoCode,
                                                     i.PayTermFID
                                                 }).ToListAsync(cancellationToken);
            // Returning early skips the posting and pay-term queries when their id lists would be
            // empty.
            if (rows.Count == 0)
                return new Invoice[0];

            // The cast to Guid? lets Contains compare against the nullable InvoiceFID column.
            var ids = rows.Select(r => (Guid?)r.InvoiceID).ToArray();
            // Only the invoice id and both amounts are loaded, since nothing else is needed for
            // the sums.
            var payments = await _context.Postings
                                         .Where(p => ids.Contains(p.InvoiceFID) && p.TransactionFID != p.InvoiceFID && !p.Transaction.IsDeleted)
                                         .Select(p => new { p.InvoiceFID, p.Amount, p.FcAmount })
                                         .ToListAsync(cancellationToken);
            // Distinct keeps the IN list short when many invoices share one pay term.
            var payTermIds = rows.Select(r => r.PayTermFID).Distinct().ToArray();
            // Only tiers with a positive discount are loaded, so an invoice whose term has none
            // ends up with no discount.
            var payTermDetails = await _context.PayTermDetails
                                               .Where(d => payTermIds.Contains(d.PayTermFID) && d.Discount > 0)
                                               .ToListAsync(cancellationToken);

            return rows.Select(r =>
            {
                // Each row scans the whole payment list, so the cost grows with rows times
                // postings.
                var paid = payments.Where(p => p.InvoiceFID == r.InvoiceID).ToArray();
                // Among the tiers whose deadline has not passed by the value date, the shortest
                // one wins. Example: invoice date D, value date D+14, tiers of 10 days at 3% and
                // 30 days at 2%. The 10-day deadline D+10 is already past, while D+30 is not, so
                // 2% applies with due date D+30.
                var discount = payTermDetails.Where(d => d.PayTermFID == r.PayTermFID && valueDate.Date <= r.InvoiceDate.Date.AddDays(d.WithinDays))
                                             .OrderBy(d => d.WithinDays)
                                             .FirstOrDefault();
                // Remaining is the total minus the summed postings: a total of 100 with postings
                // of 30 and 20 leaves 50, and the same is done in foreign currency. Trim strips
                // the currency code but keeps a null as null.
                return new Invoice(r.InvoiceID, r.FiscalYearFID, r.PartyFID, r.InvoiceDate, r.InvoiceNum, r.TotalAmount,
                    r.TotalAmount - paid.Sum(p => p.Amount), r.PartyName, r.PayslipCode, discount != null, discount?.Discount ?? 0m,
                    r.TotalAmountFC - paid.Sum(p => p.FcAmount), discount != null ? r.InvoiceDate.Date.AddDays(discount.WithinDays) : (DateTime?)null,
                    r.ExchangeRate, r.CurrencyCode?.Trim());
            }).ToList();
        }
    }
}
