/*
 * Reads and updates account records in the Entity Framework context, scoped to the client id from
 * the client context accessor. Lookups by code go through the static GetByCode, which matches the
 * chart-of-accounts tree code and the owning client and projects the row to an account DTO. The
 * template methods then load the entity by that id to read or write its JSON sync template. The
 * balance and value-object queries filter by account and client in the same way.
 */
namespace Obbenix.Core.Infrastructure.Providers
{
    using Application;
    using Application.Services.Accounting.DTO;
    using Common.DTO.Accounting.Syncronization;
    using Domain.Shared.ValueObjects;
    using Microsoft.EntityFrameworkCore;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using A = Application.Repositories;
    using DTO = Application.Services.Accounting.DTO;
    using M = Data.Model;
    using T = System.Threading.Tasks;
    using V = Domain.Shared.ValueObjects;

    public class AccountRepository :
        A.IAccountRepository
    {
        private readonly ObbenixContext _context;
        private readonly Application.IClientContextAccessor _clientContext;

        public AccountRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            // Both dependencies are required, so a null one fails here at construction rather than
            // at the first query.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async T.Task<DTO.Account> GetByCode(
            string code,
            System.Threading.CancellationToken cancellationToken) =>
                await GetByCode(_context, _clientContext, code, cancellationToken);

        public async T.Task SaveTemplate(
            string accountCode,
            Template template,
            System.Threading.CancellationToken cancellationToken)
        {
            // Resolving through GetByCode applies the client filter, so a code that does not match
            // an account of the current client gives null and nothing is saved.
            var account = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            if (account != null)
            {
                // Single throws if no row matches; the id was just read from the same table, so a
                // row is expected.
                var accountDTO = _context.Accounts.Single(a => a.AccountID == account.Id);

                // Replaces any previously stored template with the new JSON text.
                accountDTO.SyncTemplate = JsonConvert.SerializeObject(template);

                // Marking the entity Modified makes SaveChangesAsync write it as an update.
                _context.Entry<M.Account>(accountDTO).State = EntityState.Modified;

                await _context.SaveChangesAsync(cancellationToken);
            }
        }

        public async T.Task<Template?> GetTemplate(
            string accountCode,
            System.Threading.CancellationToken cancellationToken)
        {
            var account = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            if (account != null)
            {
                var syncTemplate = _context.Accounts.Single(a => a.AccountID == account.Id).SyncTemplate;
                // An empty column returns null instead of passing null to the deserializer.
                return syncTemplate == null ? null : JsonConvert.DeserializeObject<Template>(syncTemplate);
            }

            return null;
        }

        public async T.Task<AccountBalance> GetAccountBalance(string accountCode, int fiscalYearId, System.Threading.CancellationToken cancellationToken)
        {
            var account = await GetByCode(_context, _clientContext, accountCode, cancellationToken);

            // SingleAsync throws when the account has no balance row for the fiscal year, or more
            // than one.
            return await _context.Balances.Where(b => b.AccountFID == account.Id && b.FiscalYearFID == fiscalYearId)
                .Select(b => new DTO.AccountBalance()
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
        /// Returns null when no account of the current client has the code, and throws when several
        /// do. VatCode comes from the account's Vat navigation.
        /// </summary>
        internal static T.Task<DTO.Account> GetByCode(ObbenixContext context, Application.IClientContextAccessor clientContext, string code, System.Threading.CancellationToken cancellationToken)
        {
            return context.Accounts.Where(a => a.CoaTreeView.code == code && a.CoaTreeView.Coa.clientFID == clientContext.ClientId)
                .Select(a => new DTO.Account()
                {
                    Code = a.CoaTreeView.code,
                    Id = a.AccountID,
                    StartingBalance = a.startingBalance,
                    StartingBalanceFc = a.startingBalanceFC,
                    Type = a.AccTypeFID,
                    VatCode = a.Vat.code
                }).SingleOrDefaultAsync(cancellationToken);
        }

        public T.Task<V.Account> GetAccountDataByCode(string code, System.Threading.CancellationToken cancellationToken)
        {
            // The join on IsDefault keeps the account only when its client has an IsDefault row.
            // Two such rows would duplicate the result and make SingleOrDefaultAsync throw. The
            // currency comes from the account currency's ISO code.
            return (from account in _context.Accounts.Where(account => account.CoaTreeView.code == code && account.CoaTreeView.Coa.clientFID == _clientContext.ClientId)

                    join def in _context.IsDefault on account.CoaTreeView.Coa.clientFID equals def.ClientFID

                    select new V.Account(account.CoaTreeView.code, V.Currency.Of(account.Currency.IsoCode))).SingleOrDefaultAsync(cancellationToken);
        }
    }
}
