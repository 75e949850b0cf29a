using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.ClientLibrary.Services.Masterdata.DTO;

namespace MelroVik.ClientLibrary.Services.Masterdata
{
    public interface ICurrenciesService
    {
        Task<CurrencyRecord> GetDailyRecord(string targetSymbol, string fromSymbol, CancellationToken cancellationToken = default, DateTime date = default);
        Task<List<CurrencyRecord>> GetDailyRecords(string targetSymbol, CancellationToken cancellationToken = default, DateTime date = default);
        Task<CurrencyRecord> GetMonthlyRecord(string targetSymbol, string fromSymbol, CancellationToken cancellationToken = default, DateTime date = default);
        Task<List<CurrencyRecord>> GetMonthlyRecords(string targetSymbol, CancellationToken cancellationToken = default, DateTime date = default);
    }
}
