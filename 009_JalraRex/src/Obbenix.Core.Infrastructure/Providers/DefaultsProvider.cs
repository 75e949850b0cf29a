/*
 * Looks up the current client's default cash, cost and revenue accounts and returns their
 * chart-of-accounts codes. A first query reads the client's defaults row, and a second query
 * fetches the codes of all referenced accounts at once, keyed by account id. If there is no
 * defaults row, an empty DefaultsInfo comes back; if an id is null or its account is not found,
 * that code stays null.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Defaults;
using Obbenix.Core.Application.Providers.Defaults.DTO;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class DefaultsProvider : IDefaultsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public DefaultsProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<DefaultsInfo> Get(CancellationToken cancellationToken)
        {
            // Without an OrderBy, if a client had several defaults rows, the database decides
            // which one is taken.
            var defaults = await _context.IsDefault.Where(d => d.ClientFID == _clientContext.ClientId)
                .Select(d => new { d.DefCashAccountFID, d.DefCostAccountFID, d.DefRevenueAccountFID })
                .FirstOrDefaultAsync(cancellationToken).ConfigureAwait(false);
            if (defaults == null)
                return new DefaultsInfo();
            // One round trip covers all three ids instead of three lookups; a null id can match no
            // account here.
            var codes = await _context.Accounts
                .Where(a => a.AccountID == defaults.DefCashAccountFID || a.AccountID == defaults.DefCostAccountFID || a.AccountID == defaults.DefRevenueAccountFID)
                .Select(a => new { a.AccountID, a.CoaTreeView.code })
                .ToDictionaryAsync(a => a.AccountID, a => a.code, cancellationToken).ConfigureAwait(false);
            // A null id becomes key 0, so its code is null unless a fetched account has id 0. For
            // example, a null DefCostAccountFID gives a null CostAccountCode.
            return new DefaultsInfo
            {
                CashAccountCode = codes.TryGetValue(defaults.DefCashAccountFID ?? 0, out var cash) ? cash : null,
                CostAccountCode = codes.TryGetValue(defaults.DefCostAccountFID ?? 0, out var cost) ? cost : null,
                RevenueAccountCode = codes.TryGetValue(defaults.DefRevenueAccountFID ?? 0, out var revenue) ? revenue : null
            };
        }
    }
}
