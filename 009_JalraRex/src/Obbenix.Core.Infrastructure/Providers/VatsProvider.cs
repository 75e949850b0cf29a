/*
 * Reads VAT data for the client given by the client context accessor. GetByCode returns only a
 * VAT's id and code, and only when that VAT has a rate in a period already started by the given
 * date. GetAllVatRatesByCode joins VATs, rates, periods and accounts, then builds domain VAT value
 * objects in memory from the fetched rows. Both queries filter on the current client id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Vats;
using Vat = Obbenix.Core.Application.Providers.Vats.DTO.Vat;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class VatsProvider : IVatsProvider
    {
        readonly ObbenixContext _context;
        readonly IClientContextAccessor _clientContext;

        public VatsProvider(ObbenixContext context, IClientContextAccessor clientContext)
        {
            // Both dependencies are checked here, so the query methods can use them without null
            // checks.
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// Returns the first VAT of the current client with this code that has a rate whose period
        /// starts on or before the date. The query has no ordering, so any match may come back. If
        /// every period starts after the date, no VAT matches and the result is null.
        /// </summary>
        public async Task<Vat> GetByCode(string code, DateTime date, CancellationToken cancellationToken)
        {
            // if we don't have all fine data for the respetive client, fall back to standards
            return await _context.Vats
                .Where(vat => vat.code == code && vat.clientFID == _clientContext.ClientId
                    && _context.VatRates.Any(r => r.vatFID == vat.vatID && _context.VatPeriods.Any(p => p.vatPeriodID == r.vatPeriodFID && p.dateFrom <= date)))
                .Select(vat => new Vat { Id = vat.vatID, Code = vat.code })
                .FirstOrDefaultAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task<IList<Core.Domain.Shared.ValueObjects.Vat>> GetAllVatRatesByCode(string code, CancellationToken cancellationToken)
        {
            // The joins are inner joins, so each rate row gives one result, and rates lacking a
            // period or account are dropped. The fetched rows are then mapped in memory to value
            // objects, with the currency taken from its ISO code and the last two flags set to
            // false.
            return (await (from v in _context.Vats
                           join r in _context.VatRates on v.vatID equals r.vatFID
                           join p in _context.VatPeriods on r.vatPeriodFID equals p.vatPeriodID
                           join a in _context.Accounts on r.accountFID equals a.AccountID
                           where v.code == code && v.clientFID == _clientContext.ClientId
                           select new { v.code, AccountCode = a.CoaTreeView.code, a.Currency.IsoCode, p.dateFrom, r.rate, r.quote, v.isInclusive })
                    .ToListAsync(cancellationToken).ConfigureAwait(false))
                .Select(x => new Core.Domain.Shared.ValueObjects.Vat(x.code, new Core.Domain.Shared.ValueObjects.Account(x.AccountCode, Core.Domain.Shared.ValueObjects.Currency.Of(x.IsoCode)),
                    x.dateFrom, x.rate, x.quote, x.isInclusive, false, false))
                .ToList();
        }
    }
}
