/*
 * Reads and writes account data for the current client through the Entity Framework context. Every
 * public method first resolves an account code with the static GetByCode, which matches the code
 * only among the client's chart of accounts. SaveTemplate and GetTemplate then load the account
 * row by id to store or read its sync template as JSON. GetAccountBalance reads the balance row
 * for one fiscal year.
 */
namespace Obbenix.Core.Data.Repositories
{
    using Microsoft.EntityFrameworkCore;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Obbenix.Core.Common.DTO.Accounting.Syncronization;
    using Obbenix.Core.Data.Model;
    using Obbenix.Core.Server.Domain.Accounting;
    using Obbenix.Core.Server.Infrastructure;

    public class AccountRepository : IAccountRepository
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public AccountRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            // Both dependencies are required, so a null argument fails here at construction rather
            // than at the first query.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<Server.Domain.Accounting.DTO.Account> GetByCode(string code, CancellationToken cancellationToken)
        {
            // Delegates to the static overload with this instance's context and client accessor,
            // so an unknown code for the current client yields null.
            return await GetByCode(_context, _clientContext, code, cancellationToken);
        }
        public async Task SaveTemplate(string accountCode, Template template, CancellationToken cancellationToken)
        {
            var accountDTO = await GetByCode(_context, _clientContext, accountCode, cancellationToken);
            // An unknown code leaves the data untouched and returns without error.
            if (accountDTO != null)
            {
                // The DTO holds only projected values, so the entity is loaded again by id to be
                // changed; Single here runs synchronously against the database.
                var accountModel = _context.Accounts.Single(a => a.AccountID == accountDTO.Id);
                accountModel.SyncTemplate = JsonConvert.SerializeObject(template);
                // Setting the state to Modified makes SaveChangesAsync write every column of the
                // row, not only SyncTemplate.
                _context.Entry(accountModel).State = EntityState.Modified;
                await _context.SaveChangesAsync(cancellationToken);
            }
        }

        public async Task<Template?> GetTemplate(string accountCode, CancellationToken cancellationToken)
        {
            var accountDTO = await GetByCode(_context, _clientContext, accountCode, cancellationToken);
            if (accountDTO != null)
            {
                // The template comes from the entity, not the DTO, because GetByCode does not
                // project SyncTemplate.
                var syncTemplate = _context.Accounts.Single(a => a.AccountID == accountDTO.Id).SyncTemplate;
                // A null column yields null instead of a deserialization attempt.
                var result = syncTemplate == null ? null : JsonConvert.DeserializeObject<Template>(syncTemplate);
                return result;
            }
            return null;
        }

        public async Task<Server.Domain.Accounting.DTO.AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, CancellationToken cancellationToken)
        {
            var account = await GetByCode(_context, _clientContext, accountCode, cancellationToken);
            
            // SingleAsync requires exactly one balance row for the account and fiscal year; none
            // or several raise InvalidOperationException.
            return await _context.Balances.Where(b => b.AccountFID == account.Id && b.FiscalYearFID == fiscalYearId)
                .Select(b => new Server.Domain.Accounting.DTO.AccountBalance
                {
                    AccountId = b.AccountFID,
                    AmountCredit = b.AmountCredit,
                    AmountCreditFC = b.AmountCreditFC,
                    AmountDebit = b.AmountDebit,
                    AmountDebitFC = b.AmountDebitFC,
                    FiscalYearId = b.FiscalYearFID,
                    ResultCFCreditAmount = b.ResultCFCreditAmount,
                    ResultCFDebitAmount = b.ResultCFDebitAmount
                }).SingleAsync(cancellationToken);


        }

        /// <summary>
        /// Static and internal, so it works on whatever context and client accessor it is given,
        /// not only this instance's fields.
        /// </summary>
        internal static async Task<Server.Domain.Accounting.DTO.Account> GetByCode(ObbenixContext context, IClientContextAccessor clientContext, string code, CancellationToken cancellationToken)
        {
            // The code is matched only within the client's chart of accounts. SingleOrDefaultAsync
            // returns null when nothing matches but throws InvalidOperationException when the code
            // matches more than one account of that client.
            return await context.Accounts
                .Where(a => a.CoaTreeView.code == code && a.CoaTreeView.Coa.clientFID == clientContext.ClientId)
                .Select(a => new Server.Domain.Accounting.DTO.Account
                {
                    Code = a.CoaTreeView.code,
                    Id = a.AccountID,
                    StartingBalance = a.startingBalance,
                    StartingBalanceFc = a.startingBalanceFC,
                    Type = a.AccTypeFID,
                    VatCode = a.Vat.code
                }).SingleOrDefaultAsync(cancellationToken).ConfigureAwait(false);
        }
    }
}
