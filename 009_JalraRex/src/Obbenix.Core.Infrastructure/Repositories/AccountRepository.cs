/*
 * Finds ledger accounts by code through the Entity Framework context, always limited to the chart
 * of accounts whose clientFID matches the client from IClientContextAccessor. The static GetByCode
 * holds that filter and maps rows to the Account DTO. The template and balance methods call it
 * first to turn a code into an id, then load the entity or the balance row. Templates are kept as
 * JSON text in the account's SyncTemplate column, written and read with Newtonsoft.Json.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Linq;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.DTO;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Infrastructure.Model;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Account = Obbenix.Core.Application.Services.Accounting.DTO.Account;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class AccountRepository : IAccountRepository
    {
        readonly ObbenixContext _context;
        readonly IClientContextAccessor _clientContext;

        public AccountRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            // A null dependency throws here, so the methods below do not check for it.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<Account> GetByCode(string code, CancellationToken cancellationToken)
        {
            // Forwards to the static overload, which other code in the assembly can call with its
            // own context.
            return await GetByCode(_context, _clientContext, code, cancellationToken);
        }

        public async Task SaveTemplate(string accountCode, Template template, CancellationToken cancellationToken)
        {
            var accountDTO = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            // An unknown code, or one found only in another client's chart, makes the save do
            // nothing instead of throwing.
            if (accountDTO == null)
                return;

            // Loads the entity by id because the lookup returns an untracked projection. Single
            // throws if the row is gone.
            var account = _context.Accounts.Single(a => a.AccountID == accountDTO.Id);
            // The new JSON replaces the old template completely; nothing is merged.
            account.SyncTemplate = JsonConvert.SerializeObject(template);
            _context.Entry(account).State = EntityState.Modified;
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<Template> GetTemplate(string accountCode, CancellationToken cancellationToken)
        {
            var accountDTO = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            if (accountDTO == null)
                return null;

            var account = _context.Accounts.Single(a => a.AccountID == accountDTO.Id);
            // Returns null both for an unknown code and for an account that has no stored
            // template.
            return account.SyncTemplate == null ? null : JsonConvert.DeserializeObject<Template>(account.SyncTemplate);
        }

        public async Task<AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, CancellationToken cancellationToken)
        {
            var account = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            // SingleAsync needs exactly one balance row for the account and fiscal year; zero or
            // several rows throw InvalidOperationException.
            return await _context.Balances.Where(b => b.AccountFID == account.Id && b.FiscalYearFID == fiscalYearId).Select(b => new AccountBalance
                {
                    AccountId = b.AccountFID,
                    AmountCredit = b.AmountCredit,
                    AmountCreditFC = b.AmountCreditFC,
                    AmountDebit = b.AmountDebit,
                    AmountDebitFC = b.AmountDebitFC,
                    FiscalYearId = b.FiscalYearFID,
                    ResultCFCreditAmount = b.ResultCFCreditAmount,
                    ResultCFDebitAmount = b.ResultCFDebitAmount
                })
                .SingleAsync(cancellationToken);
        }

        /// <summary>
        /// Code "1000" in client 5's chart is matched only when ClientId is 5. The result is null
        /// when nothing matches, and the call throws if one client has two accounts with that code.
        /// </summary>
        internal static Task<Account> GetByCode(ObbenixContext context, IClientContextAccessor clientContext, string code, CancellationToken cancellationToken)
        {
            return context.Accounts
                .Where(a => a.CoaTreeView.code == code
                            && a.CoaTreeView.Coa.clientFID == clientContext.ClientId)
                .Select(a => new Account
                {
                    Code = a.CoaTreeView.code,
                    Id = a.AccountID,
                    StartingBalance = a.startingBalance,
                    StartingBalanceFc = a.startingBalanceFC,
                    Type = a.AccTypeFID,
                    VatCode = a.Vat.code
                })
                .SingleOrDefaultAsync(cancellationToken);
        }

        public Task<Core.Domain.Shared.ValueObjects.Account> GetAccountDataByCode(string code, CancellationToken cancellationToken)
        {
            // The inner join on IsDefault gives a result only if the client has a row there; two
            // such rows give two results and make SingleOrDefaultAsync throw. The currency is
            // built from the account's ISO code through Currency.Of.
            return _context.Accounts.Where(account => account.CoaTreeView.code == code
                            && account.CoaTreeView.Coa.clientFID == _clientContext.ClientId)
                .Join(_context.IsDefault, account => account.CoaTreeView.Coa.clientFID, def => def.ClientFID,
                    (account, def) => new Core.Domain.Shared.ValueObjects.Account(account.CoaTreeView.code, Core.Domain.Shared.ValueObjects.Currency.Of(account.Currency.IsoCode)))
                .SingleOrDefaultAsync(cancellationToken);
        }
    }
}
