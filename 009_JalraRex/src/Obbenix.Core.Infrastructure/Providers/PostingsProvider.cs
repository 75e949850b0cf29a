/*
 * Reads accounting postings for the current client. Account codes are first resolved to ids
 * through AccountRepository.GetByCode. Each query limits postings to transactions whose fiscal
 * year belongs to the context's client. Most methods compose an IQueryable and pass it to
 * LoadPostings for the Posting results, while GetPostingsText projects its own text entries
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Postings;
using Obbenix.Core.Application.Providers.Postings.DTO;
using Obbenix.Core.Application.Services.Accounting;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Infrastructure.Extensions;
using Posting = Obbenix.Core.Application.Providers.Postings.DTO.Posting;

namespace Obbenix.Core.Infrastructure.Providers
{
    public partial class PostingsProvider : IPostingsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public PostingsProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// Because of the client filter, a transaction id belonging to another client matches no
        /// postings rather than raising an error.
        /// </summary>
        public async Task<IEnumerable<Posting>> GetByTransactionId(Guid id, CancellationToken cancellationToken)
        {
            var postings = _context
                .Postings
                .Where(p => p.Transaction.TransactionID ==  id &&
                            p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId);

            var results = await LoadPostings(postings, cancellationToken);

            return results;
        }

        public async Task<IEnumerable<Posting>> GetPostings(
            string accountCode,
            DateTime dateFrom,
            DateTime dateUntil,
            bool onlyConfirmed,
            CancellationToken cancellationToken)
        {
            // Both bounds pass through GetSqlSafeValue before use. The range is inclusive at both
            // ends because DocDate is compared with >= and <=.
            var d1 = dateFrom.GetSqlSafeValue();
            var d2 = dateUntil.GetSqlSafeValue();

            var account = await AccountRepository.GetByCode(_context, _clientContext, accountCode, cancellationToken);

            // A posting counts if the account is its main account or its VAT account. Postings of
            // deleted transactions are excluded.
            var postings = _context
                .Postings
                .Where(p => (p.AccountFID == account.Id || p.VatAccountFID == account.Id) &&
                            p.Transaction.DocDate >= d1 &&
                            p.Transaction.DocDate <= d2 &&
                            p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId &&
                            p.Transaction.IsDeleted == false);

            if (onlyConfirmed)
            {
                // Unconfirmed transactions are included unless onlyConfirmed asks for this extra
                // filter.
                postings = postings.Where(p => p.Transaction.IsConfirmed);
            }

            // Ordering is by document date only, so postings on the same date have no fixed
            // relative order.
            postings = postings.OrderBy(p => p.Transaction.DocDate);

            var results = await LoadPostings(postings, cancellationToken);

            return results;
        }

        public async Task<IEnumerable<PostingText>> GetPostingsText(
            string contraAccountCode, int maxCount, CancellationToken cancellationToken)
        {
            // The account is matched as contra account. The newest maxCount postings by document
            // date are projected to text, VAT code and the account's chart code; for example,
            // maxCount 5 yields at most five entries.
            var account = await AccountRepository.GetByCode(_context, _clientContext, contraAccountCode, cancellationToken);
            
            var projectedPostings = await _context.Postings
                                                  .Where(p => p.ContraAccountFID == account.Id &&
                                                              p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId &&
                                                              !p.Transaction.IsDeleted)
                                                  .OrderByDescending(p => p.Transaction.DocDate)
                                                  .Select(p => new PostingText
                                                               {
                                                                   Text = p.Text,
                                                                   VatCode = p.Vat.code,
                                                                   AccountCode = p.Account.CoaTreeView.code
                                                               })
                                                  .Take(maxCount)
                                                  .ToListAsync(cancellationToken).ConfigureAwait(false);

            return projectedPostings;
        }

        public async Task<IEnumerable<Posting>> GetPostingsByDatesAndAccountCode(
            DateTime dateFrom,
            DateTime dateUntil,
            string accountCode,
            CancellationToken cancellationToken)
        {
            var d1 = dateFrom.GetSqlSafeValue();
            var d2 = dateUntil.GetSqlSafeValue();
            // Account stays null when accountCode is null or empty. That case leads to the same
            // exception as a null result from GetByCode.
            Application.Services.Accounting.DTO.Account account = null;
            if (!string.IsNullOrEmpty(accountCode))
            {
                account = await AccountRepository.GetByCode(_context, _clientContext, accountCode, cancellationToken);
            }

            if (account == null)
            {
                throw new Exception($"Account '{accountCode}' not found");
            }

            // Whole transactions are selected: every posting of any transaction with at least one
            // posting on the account is returned. They are ordered by date, transaction and
            // posting index, so each transaction's postings stay together in sequence.
            var postings = _context
                .Postings
                .OrderBy(p => p.Transaction.DocDate)
                .ThenBy(p => p.TransactionFID)
                .ThenBy(p => p.PostingIndex)
                .Where(p => p.Transaction.IsDeleted == false &&
                            p.Transaction.DocDate >= d1 &&
                            p.Transaction.DocDate <= d2 &&
                            p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId &&
                            p.Transaction.Postings.Any(pst => pst.AccountFID == account.Id)
                            );

            var result = await LoadPostings(postings, cancellationToken);
            return result;
        }
    }
}
