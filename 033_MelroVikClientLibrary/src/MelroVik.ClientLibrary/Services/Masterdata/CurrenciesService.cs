/*
 * Builds relative paths under the masterdata/currency route and passes each one to the injected
 * IApiClient's Get, returning its task unchanged. The four methods split on daily versus monthly,
 * and on one pair of symbols versus all records for a target symbol. Each takes an optional date:
 * left at its default, no query string is added; otherwise the date is appended as yyyy-MM-dd.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services;
using MelroVik.ClientLibrary.Services.Masterdata.DTO;

namespace MelroVik.ClientLibrary.Services.Masterdata
{
    public class CurrenciesService : ICurrenciesService
    {
        /// <summary>
        /// Prefix shared by all four methods, e.g. target CHF and from EUR give
        /// masterdata/currency/CHF/daily/EUR.
        /// </summary>
        private const string METHOD_NAME = "masterdata/currency";
        private readonly IApiClient _restClient;

        public CurrenciesService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task<CurrencyRecord> GetDailyRecord(string targetSymbol, string fromSymbol, CancellationToken cancellationToken = default, DateTime date = default)
        {
            // DateTime.MinValue equals default, so passing it is the same as omitting the date and
            // can never be sent explicitly.
            if (date == default)
                return _restClient.Get<CurrencyRecord>($"{METHOD_NAME}/{targetSymbol}/daily/{fromSymbol}", cancellationToken);

            // Only the calendar part of date is formatted; any time of day is dropped from the
            // request.
            return _restClient.Get<CurrencyRecord>($"{METHOD_NAME}/{targetSymbol}/daily/{fromSymbol}?date={date:yyyy-MM-dd}", cancellationToken);
        }

        public Task<List<CurrencyRecord>> GetDailyRecords(string targetSymbol, CancellationToken cancellationToken = default, DateTime date = default)
        {
            if (date == default)
                return _restClient.Get<List<CurrencyRecord>>($"{METHOD_NAME}/{targetSymbol}/daily", cancellationToken);

            return _restClient.Get<List<CurrencyRecord>>($"{METHOD_NAME}/{targetSymbol}/daily?date={date:yyyy-MM-dd}", cancellationToken);
        }

        public Task<CurrencyRecord> GetMonthlyRecord(string targetSymbol, string fromSymbol, CancellationToken cancellationToken = default, DateTime date = default)
        {
            if (date == default)
                return _restClient.Get<CurrencyRecord>($"{METHOD_NAME}/{targetSymbol}/monthly/{fromSymbol}", cancellationToken);

            return _restClient.Get<CurrencyRecord>($"{METHOD_NAME}/{targetSymbol}/monthly/{fromSymbol}?date={date:yyyy-MM-dd}", cancellationToken);
        }

        public Task<List<CurrencyRecord>> GetMonthlyRecords(string targetSymbol, CancellationToken cancellationToken = default, DateTime date = default)
        {
            if (date == default)
                return _restClient.Get<List<CurrencyRecord>>($"{METHOD_NAME}/{targetSymbol}/monthly", cancellationToken);

            return _restClient.Get<List<CurrencyRecord>>($"{METHOD_NAME}/{targetSymbol}/monthly?date={date:yyyy-MM-dd}", cancellationToken);
        }
    }
}
