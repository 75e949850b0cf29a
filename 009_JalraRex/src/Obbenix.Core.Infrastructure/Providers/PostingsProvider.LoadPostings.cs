using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;

namespace Obbenix.Core.Infrastructure.Providers
{
    public partial class PostingsProvider
    {
        // Buchungen mit Konto, Gegenkonto, MWST, Beleg und Rechnung (Referenz, Partei); Leitwährung: die Vorgabe des Mandanten (IsDefault)
        private async Task<IEnumerable<Posting>> LoadPostings(IQueryable<Data.Model.Posting> postings, CancellationToken cancellationToken)
        {
            var clientId = _clientContext.ClientId;
            var keyCurrencies = _context.IsDefault.Where(d => d.ClientFID == clientId).Select(d => d.DefCurrencyFID);

            var result = await postings
                .Select(p => new Posting
                {
                    PostingId = p.PostingID,
                    TransactionId = p.TransactionFID,
                    InvoiceId = p.InvoiceFID,
                    AccountCode = p.Account.CoaTreeView.code,
                    ContraAccountCode = p.ContraAccount.CoaTreeView.code,
                    VatAccountCode = p.VatAccount.CoaTreeView.code,
                    VatCode = p.Vat.code,
                    Text = p.Text,
                    IsDebit = p.IsDebit,
                    Amount = p.Amount,
                    FcAmount = p.FcAmount,
                    VatAmount = p.VatAmount,
                    VatFcAmount = p.VatFcAmount,
                    ExchangeRate = p.ExchangeRate,
                    CurrencyCode = p.Account.Currency.IsoCode,
                    PostingType = p.PostingTypeFID,
                    DocNum = p.Transaction.DocNum,
                    Date = p.Transaction.DocDate,
                    TransactionType = p.Transaction.TransactionTypeFID,
                    IsConfirmed = p.Transaction.IsConfirmed,
                    IsDeleted = p.Transaction.IsDeleted,
                    PersonRoleFID = (int?)p.Invoice.PersonRoleFID ?? 0,
                    ReferenceNumber = p.Invoice.PayslipCode,
                    PartyName = p.Invoice.Party.NormalName,
                    IsKeyCurrency = keyCurrencies.Contains(p.Account.CurrencyFID),
                    IsInvoiceKeyCurrency = p.InvoiceFID == null || keyCurrencies.Contains(p.Invoice.Paymethod.Account.CurrencyFID)
                })
                .ToListAsync(cancellationToken)
                .ConfigureAwait(false);

            return result;
        }
    }
}
