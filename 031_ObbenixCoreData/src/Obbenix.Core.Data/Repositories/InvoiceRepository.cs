/*
 * Looks up the current client's invoices by payslip reference code and role, each with an
 * outstanding balance. One database query filters the invoices, adds the client's rounding flag
 * and sums balance rows from the client's fiscal years up to the current one. The rows are then
 * mapped in memory to domain invoices with payment terms. Client and fiscal year IDs come from the
 * injected client context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Domain.Invoices;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Data.Repositories
{
    public class InvoiceRepository : IInvoiceRepository
    {
        private readonly ObbenixContext _context;
        private readonly Obbenix.Core.Server.Infrastructure.IClientContextAccessor _clientContext;

        public InvoiceRepository(
          ObbenixContext context,
          Obbenix.Core.Server.Infrastructure.IClientContextAccessor clientContext)
        {
            // Both dependencies are required; a null argument throws ArgumentNullException naming
            // that parameter.
            _context = context ?? throw new ArgumentNullException("context");
            _clientContext = clientContext ?? throw new ArgumentNullException("clientContext");
        }

        /// <summary>
        /// Matches rows whose payslip code equals referenceNumber and whose role equals personRole,
        /// and skips those flagged deleted; no match gives an empty list.
        /// </summary>
        public async Task<IEnumerable<Obbenix.Core.Domain.Invoices.Invoice>> FindInvoicesByReferenceNumber(
          string referenceNumber,
          PersonRole personRole,
          CancellationToken cancellationToken)
        {
            // Only builds a query, without running it: the IDs of the client's fiscal years that
            // end on or before the current fiscal year ends. It runs as a subquery inside both
            // balance sums below.
            var fyQuery = _context.FiscalYears
              .AsNoTracking()
              .Where(currFy => currFy.FiscalYearID == _clientContext.FiscalYearId)
              .SelectMany(currFy => _context.FiscalYears, (currFy, fy) => new { currFy, fy })
              .Where(joinFy => joinFy.fy.ClientFID == _clientContext.ClientId && joinFy.fy.DateUntil <= joinFy.currFy.DateUntil)
              .Select(joinFy => joinFy.fy.FiscalYearID);

            var unpaidInvoices = await _context.Invoices
                .AsNoTracking()
                .Where(invoice => invoice.ClientFID == _clientContext.ClientId
                                  && invoice.PayslipCode == referenceNumber
                                  && invoice.IsDeleted == false
                                  && invoice.PersonRoleFID == (int)personRole)
                .SelectMany(invoice => _context.Clients, (invoice, client) => new { invoice, client })
                .Where(InvoicingParty => InvoicingParty.client.ClientID == _clientContext.ClientId)
                .Select(
                    InvoicingParty => new
                    {
                        InvoicingParty.client.isDiscountSwissRounded,
                        InvoicingParty.invoice.InvoiceID,
                        InvoicingParty.invoice.InvoiceDate,
                        InvoicingParty.invoice.PayslipCode,
                        InvoicingParty.invoice.TotalAmount,
                        InvoicingParty.invoice.TotalAmountFC,
                        InvoicingParty.invoice.PayTerm,
                        InvoicingParty.invoice.PayTerm.PayTermDetails,
                        NotConfirmedBalance = InvoicingParty.invoice.TotalAmount
                                                + (InvoicingParty.invoice.PersonRoleFID == (int)PersonRole.PO ? 1 : -1)
                                                * _context.InvoiceBalances
                                                .Where(ib => fyQuery.Contains(ib.FiscalYearFID) && ib.invoiceFID == InvoicingParty.invoice.InvoiceID)
                                                .GroupBy(ib => ib.invoiceFID)
                                                .Select(g => g.Sum(s => s.DebitAmount + s.NotConfirmedDebitAmount - s.CreditAmount - s.NotConfirmedCreditAmount))
                                                .SingleOrDefault(),
                        FcNotConfirmedBalance = InvoicingParty.invoice.TotalAmountFC
                                                + (InvoicingParty.invoice.PersonRoleFID == (int)PersonRole.PO ? 1 : -1)
                                                * _context.InvoiceBalances
                                                .Where(ib => fyQuery.Contains(ib.FiscalYearFID) && ib.invoiceFID == InvoicingParty.invoice.InvoiceID)
                                                .GroupBy(ib => ib.invoiceFID)
                                                .Select(g => g.Sum(s => s.DebitAmountFC + s.NotConfirmedDebitAmountFC - s.CreditAmountFC - s.NotConfirmedCreditAmountFC))
                                                .SingleOrDefault()
                    })
                .ToListAsync(cancellationToken);

            // After the query, each row becomes a domain invoice whose PaymentTerm takes the term
            // code and each detail's days and discount; ToList returns a finished list, not a
            // deferred sequence.
            return unpaidInvoices.Select(i => Obbenix.Core.Domain.Invoices.Invoice.Load(
                i.InvoiceID,
                i.PayslipCode,
                i.InvoiceDate,
                i.TotalAmount,
                i.TotalAmountFC,
                i.NotConfirmedBalance,
                i.FcNotConfirmedBalance,
                i.isDiscountSwissRounded,
                new PaymentTerm(i.PayTerm.Code, i.PayTermDetails.Select(pd => new PaymentTermDetail(pd.WithinDays, pd.Discount)))))
                .ToList();

        }
    }
}
