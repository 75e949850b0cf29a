/*
 * Loads the exchange-rate history of one currency for the current client, up to a given date, as
 * date/rate pairs sorted from oldest to newest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.Currencies;
using Obbenix.Core.Application.Providers.Currencies.DTO;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class CurrencyProvider : ICurrencyProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public CurrencyProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<IReadOnlyList<CurrencyRate>> GetCurrencyRates(
            string currencyCode, DateTime dateUntil, CancellationToken cancellationToken)
        {
            // Rates match on the currency's client and ISO code. Every rate whose DateFrom is on
            // or before dateUntil is kept, so the caller gets the whole history, not a single
            // rate. For example, rates starting on days 1 and 60 with dateUntil on day 45 return
            // only the day-1 row.
            var q = _context.CurrencyRates
                .Where(currencyRate =>
                    currencyRate.Currency.clientFID == _clientContext.ClientId &&
                    currencyRate.Currency.IsoCode == currencyCode &&
                    currencyRate.DateFrom <= dateUntil)
                .OrderBy(currencyRate => currencyRate.DateFrom)
                .Select(currencyRate => new CurrencyRate
                {
                    DateFrom = currencyRate.DateFrom,
                    Rate = currencyRate.Rate
                });

            // An unknown code or a currency with no rates gives an empty list, not an error.
            var currencyRates = await q.ToListAsync(cancellationToken);

            return currencyRates;
        }
    }
}
