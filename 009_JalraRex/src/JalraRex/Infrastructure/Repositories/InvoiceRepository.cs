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
    public class InvoiceRepository(ObbenixContext context, IClientContextAccessor clientContext) : IInvoiceReadOnlyRepository
    {
        private readonly ObbenixContext _context = context ?? throw new ArgumentNullException(nameof(context));
        private readonly IClientContextAccessor _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));


        public async Task<Invoice> Get(Guid invoiceId, CancellationToken cancellationToken)
        {
            var postings =
                    await GetPostings(invoiceId, cancellationToken);

            var invoices = await (from invoicePos in _context.InvoicePosKpi
                

                    where invoicePos.InvoiceID == invoiceId

                    select new
                    {
                        invoicePos.InvoiceID,
                        invoicePos.InvoiceNum,
                        invoicePos.PersonRoleFID,
                        invoicePos.PayMethodID,
                        invoicePos.CurrencyCode,
                        invoicePos.PayslipCode,
                        invoicePos.InvoiceDate,
                        invoicePos.Text,
                        invoicePos.TotalAmount,
                        invoicePos.PayTerm,
                        invoicePos.PayTerm.PayTermDetails,
                        invoicePos.NotConfirmedBalance,
                        invoicePos.PaymethodAccountCode,
                        invoicePos.TotalAmountFC,
                        invoicePos.FcNotConfirmedBalance,
                        invoicePos.ExchangeRate,
                        invoicePos.CurrencyUnit,
                        invoicePos.isDiscountSwissRounded,
                        invoicePos.IsDeleted,
                        invoicePos.IsPaid,
                    }).ToListAsync(cancellationToken);

            return invoices.Select(invoice =>
                    Invoice.Load(
                        invoice.InvoiceID,
                        PersonRole.OfId(invoice.PersonRoleFID),
                        invoice.InvoiceNum,
                        new PaymentMethod(invoice.PayMethodID, new Account(invoice.PaymethodAccountCode, Currency.Of(invoice.CurrencyCode))),
                        invoice.PayslipCode,
                        (Date)invoice.InvoiceDate,
                        invoice.Text,
                        AccountingAmountBuilder.Create().
                            WithAmount(invoice.TotalAmount).
                            WithForeignAmount(invoice.TotalAmountFC).
                            OfCurrency(invoice.CurrencyCode).
                            WithExchangeRate(invoice.ExchangeRate, (int)invoice.CurrencyUnit).
                            Build(),
                        AccountingAmountBuilder.Create().
                            WithAmount(invoice.NotConfirmedBalance).
                            WithForeignAmount(invoice.FcNotConfirmedBalance).
                            OfCurrency(invoice.CurrencyCode).
                            WithExchangeRate(null, (int)invoice.CurrencyUnit).
                            Build(),
                        invoice.isDiscountSwissRounded,
                        new PaymentTerm(
                            invoice.PayTerm.PayTermID,
                            invoice.PayTerm.Code,
                            invoice.PayTerm.DueDays,
                            invoice.PayTermDetails.Select(pd => new PaymentTermDetail(pd.WithinDays, pd.Discount))),
                        invoice.IsDeleted,
                        invoice.IsPaid,
                        postings)).FirstOrDefault()!;
        }

        private async Task<List<InvoicePosition>> GetPostings(Guid invoiceId, CancellationToken cancellationToken)
        {
            var postings = await (
                from invoiceMvPosPlus in _context.InvoicePosKpi

                where invoiceMvPosPlus.InvoiceID == invoiceId

                select new
                {
                    invoiceMvPosPlus.AccountCode,
                    invoiceMvPosPlus.PartCode,
                    invoiceMvPosPlus.UserText,
                    invoiceMvPosPlus.TotalAmount,
                    invoiceMvPosPlus.OriginalAmount,
                    invoiceMvPosPlus.BalanceReceivable,
                    invoiceMvPosPlus.BalancePayable,
                    invoiceMvPosPlus.BalanceReceivableFC,
                    invoiceMvPosPlus.BalancePayableFC,
                    invoiceMvPosPlus.PayAmountFC,
                    invoiceMvPosPlus.PayAmount,
                    invoiceMvPosPlus.PayIsSent,
                    invoiceMvPosPlus.InvoicePosHasWithdrawal,
                    invoiceMvPosPlus.PaySendFailure,
                    invoiceMvPosPlus.PayIsBooked,
                    invoiceMvPosPlus.InvoicePosHasBooking,
                    invoiceMvPosPlus.ManualPayMethodId,
                    invoiceMvPosPlus.ManualPayMethodName,
                }).ToListAsync(cancellationToken);

            return postings.Select(p =>
                new InvoicePosition(
                    new Account(p.AccountCode),
                    p.PartCode == null ? null : new Part(p.PartCode, null, null),
                    p.UserText,
                    new Amount(p.TotalAmount, p.OriginalAmount, p.TotalAmount == default ? null : new DebitCreditBalance(p.BalanceReceivable, p.BalancePayable), new DebitCreditBalance(p.BalanceReceivableFC, p.BalancePayableFC)),
                    new Amount(p.PayAmount, p.PayAmountFC),
                    p.PayIsSent,
                    p.InvoicePosHasWithdrawal,
                    p.PaySendFailure,
                    p.PayIsBooked,
                    p.InvoicePosHasBooking,
                    p.ManualPayMethodId == null ? null : new PaymentMethod(p.ManualPayMethodId.Value, p.ManualPayMethodName))).ToList();
        }
    }
}
