/*
 * Contract for fetching the rates of one currency code up to a given date, as a read-only list of
 * CurrencyRate DTOs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DTO = Obbenix.Core.Application.Providers.Currencies.DTO;

namespace Obbenix.Core.Application.Providers.Currencies
{
    public interface ICurrencyProvider
    {
        Task<IReadOnlyList<DTO.CurrencyRate>> GetCurrencyRates(string currencyCode, DateTime dateUntil, CancellationToken cancellationToken);
    }
}
