/*
 * Reads postings through EF Core queries, each scoped to the current client, to non-deleted
 * transactions, or to both. Every method builds an IQueryable over Postings and hands it to
 * LoadPostings or projects it directly, so filtering and ordering run in the database. Methods
 * taking an account code first resolve it to an account through AccountRepository.GetByCode and
 * then filter by its Id. Date bounds are passed through GetSqlSafeValue before use so they fit the
 * SQL datetime range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

using Obbenix.Core.Data.Extensions;
using Obbenix.Core.Server.Domain.Accounting.DTO;
using Obbenix.Core.Server.Domain.Transactions;
using Obbenix.Core.Server.Domain.Transactions.DTO;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public partial class PostingRepository : IPostingRepository
    {
        #region Fields

        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        #endregion Fields

        #region Constructors

        public PostingRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the postings of one transaction, and only when that transaction's fiscal year
        /// belongs to the current client.
        /// </summary>
        public async Task<IEnumerable<Posting>> GetByTransactionId(Guid id, CancellationToken cancellationToken)
        {
            var postingsQuery = _context.Postings
                .Where(p => p.Transaction.TransactionID == id && p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId);

            return await LoadPostings(postingsQuery, cancellationToken);
        }

        public async Task<IEnumerable<Posting>> GetPostings(string accountCode,
                                                   DateTime dateFrom,
                                                   DateTime dateUntil,
                                                   bool onlyConfirmed,
                                                   CancellationToken cancellationToken)
        {
            // SQL datetime 01-01-1753 yummy!
            dateFrom = dateFrom.GetSqlSafeValue();
            dateUntil = dateUntil.GetSqlSafeValue();
            var account = await AccountRepository.GetByCode(_context, _clientContext, accountCode, cancellationToken);
            IQueryable<Data.Model.Posting> query;


            // A posting counts when the account is either its main account or its VAT account.
            // Both date bounds are inclusive, so a DocDate equal to dateUntil is kept, but only if
            // its time of day is not later than dateUntil's.
            query = _context.Postings.Where(p => (p.AccountFID == account.Id || p.VatAccountFID == account.Id)
                && p.Transaction.DocDate >= dateFrom && p.Transaction.DocDate <= dateUntil
                && p.Transaction.FiscalYear.ClientFID == _clientContext.ClientId
                && p.Transaction.IsDeleted == false);

            if (onlyConfirmed)
            {
                query = query.Where(p => p.Transaction.IsConfirmed);
            }

            // Ordering is applied after the optional confirmed filter so that both variants come
            // back sorted by document date, oldest first.
            query = query.OrderBy(p => p.Transaction.DocDate);
            return await LoadPostings(query, cancellationToken);
        }

        public async Task<IEnumerable<PostingText>> GetPostingsText(string contraAccountCode, int maxCount, CancellationToken cancellationToken)
        {
            var account = await AccountRepository.GetByCode(_context, _clientContext, contraAccountCode, cancellationToken);
            // Sorting newest first before Take keeps the most recent texts: with maxCount 5 and 20
            // matching postings, the 5 latest by DocDate are returned. Each item carries the
            // posting text plus its VAT code and account code.
            return await _context.Postings
                .Where(p => p.ContraAccountFID == account.Id
                        && p.Transaction.FiscalYear.ClientFID == this._clientContext.ClientId && !p.Transaction.IsDeleted)
                .OrderByDescending(p => p.Transaction.DocDate)
                .Select(p => new PostingText { Text = p.Text, VatCode = p.Vat.code, AccountCode = p.Account.CoaTreeView.code })
                .Take(maxCount)
                .ToListAsync(cancellationToken)
                .ConfigureAwait(false);
        }

        public async Task<IEnumerable<Posting>> GetTransactionByDatesAndAccountCode(DateTime dateFrom, DateTime dateUntil, string accountCode, CancellationToken cancellationToken)
        {
            // SQL datetime 01-01-1753 yummy!
            dateFrom = dateFrom.GetSqlSafeValue();
            dateUntil = dateUntil.GetSqlSafeValue();
            var account = await AccountRepository.GetByCode(_context, _clientContext, accountCode, cancellationToken);

            // Selects every posting of each non-deleted transaction in the date range that has at
            // least one posting on the account, so the other postings of those transactions, such
            // as contra entries, are returned too. A transaction with three postings, one on the
            // account, yields all three.
            IQueryable<Data.Model.Posting> query = _context.Postings.Where(p => !p.Transaction.IsDeleted
                && p.Transaction.DocDate >= dateFrom && p.Transaction.DocDate <= dateUntil
                && p.Transaction.Postings.Any(pst => pst.AccountFID == account.Id));

            return await LoadPostings(query, cancellationToken);
        }

        #endregion Methods
    }
}
