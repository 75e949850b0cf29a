/*
 * Loads currencies and their dated exchange rates from two tables. Each currency row is registered
 * through Add. Each rate row is then appended to the currency whose id it references, so every
 * rate row must name a loaded currency. Lookups by id or code return the first match, or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    public class CurrencyProvider
    {
        public Currency this[int id] => FindById(id);
        public Currency this[string code] => FindByCode(code);
        public Currency[] Currencies => _currencies.ToArray();
        readonly List<Currency> _currencies = new List<Currency>();
        public CurrencyProvider(DataContext provider, DataTable dt_Currency, DataTable dt_CurrencyRate)
        {
            foreach (var dr in new TzDataTable(dt_Currency).Rows)
            {
                var currency = new Currency(dr);
                Add(currency);
            }
            foreach (var dr in new TzDataTable(dt_CurrencyRate).Rows)
            {
                var currencyId = dr[TzCurrencyRateFilter.iFID_FRNCURR].IntValue;
                var currency = this[currencyId];
                var currencyRate = new CurrencyRate(dr[TzCurrencyRateFilter.dWechselkursAb].DateValue, dr[TzCurrencyRateFilter.fWechselkurs].DecimalValue);
                currency.Rates.Add(currencyRate);
            }
        }
        public void Add(Currency currency)
        {
            _currencies.Add(currency);
            if (currency.Rates.Count == 0)
            {
                // A currency registered without rates gets one rate taken from its own row and
                // dated DateTime.MinValue, so it comes before any dated rate appended later.
                var currencyRate = new CurrencyRate(DateTime.MinValue, currency.DataRow[TzCurrencyFilter.fAUSRate].DecimalValue);
                currency.Rates.Add(currencyRate);
            }
        }

        public Currency FindById(int currencyFID) => _currencies.Where(c => c.DataRow.ID == currencyFID).FirstOrDefault();
        public Currency FindByCode(string code) => _currencies.Where(c => c.Code == code).FirstOrDefault();
    }
}
