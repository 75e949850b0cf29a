using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Common.DTO.Invoices;
using Obbenix.Core.Domain.Shared.Entities;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Invoice = Obbenix.Core.Common.DTO.Invoices.Invoice;
using Party = Obbenix.Core.Common.DTO.Invoices.Party;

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
                q = q.Where(i => i.Party.NormalName == invoiceFilter.PartyName);
            }

            return SelectInvoices(q, invoiceFilter.ValueDate, cancellationToken);
        }

        private async Task<IReadOnlyList<Invoice>> SelectInvoices(IQueryable<Data.Model.Invoice> invoices, DateTime valueDate, CancellationToken cancellationToken)
        {
            var result = (await invoices.Select(i => new Invoice
                                                 {
                                                     Id = i.InvoiceID,
                                                     IsConfirmed = i.IsConfirmed,
                                                     ReferenceNumber = i.PayslipCode,
                                                     InvoiceNumber = i.InvoiceNum,
                                                     FreeInvoiceNumber = i.FreeInvoiceNum,
                                                     ConfirmationDate = i.DocDate,
                                                     DueDate = i.DueDate,
                                                     Currency = Currency.Of(i.Currency.IsoCode),
                                                     Party = new Party
                                                             {
                                                                 Id = i.Party.PartyID,
                                                                 Number = i.Party.PartyNum,
                                                                 FreePartyNumber = i.Party.FreePartyNum,
                                                                 Name = i.Party.NormalName
                                                             },
                                                     InvoiceType = InvoiceType.Of(i.InvoiceType.code),
                                                     PersonRoleId = (byte)i.PersonRoleFID,
                                                     InvoiceCount = i.InvoicePostings.Count
                                                 }).ToListAsync(cancellationToken))
                         .Select(Withholding.FilterWithholdingInvoicePostings(valueDate));

            return result.ToList();
        }
    }
}
