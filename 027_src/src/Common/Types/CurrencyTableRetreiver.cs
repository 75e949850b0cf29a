/*
 * Fetches exchange rates for a key currency from ServiceLocator.CurrenciesService and copies them
 * into a DataTable named Currency with isoCode, rate, unit and date columns. Monthly mode also
 * loads the records for the following month and moves every date to the first of its month.
 * ServiceLocator must be initialized first, since CurrenciesService is null until then.
 */
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using TelbeNix.Core.Online;

namespace DradeRia.Types
{
    public class CurrencyTableRetreiver
    {
        public static async Task<DataTable> GetCurrencyTable(string keyCurrencyCode, bool isMonthlyRate, System.DateTime date, CancellationToken cancellationToken)
        {
            var currencies = isMonthlyRate ? await ServiceLocator.CurrenciesService.GetMonthlyRecords(keyCurrencyCode, cancellationToken, date) :
                await ServiceLocator.CurrenciesService.GetDailyRecords(keyCurrencyCode, cancellationToken, date);
            if (isMonthlyRate)
            {
                // Records for date plus one month are appended to the first batch, so a monthly
                // table spans two months.
                var currencies2 = await ServiceLocator.CurrenciesService.GetMonthlyRecords(keyCurrencyCode, cancellationToken, date.AddMonths(1));
                foreach (var currency in currencies2)
                {
                    currencies.Add(currency);
                }
                foreach (var currency in currencies)
                {
                    // Each date is cut to day 1 of its month, e.g. the 17th becomes the 1st,
                    // keeping year and month.
                    currency.ExchangeDate = new System.DateTime(currency.ExchangeDate.Year, currency.ExchangeDate.Month, 1);
                }
            }
            var dataTable = new DataTable("Currency");
            dataTable.Columns.Add("isoCode", typeof(string));
            dataTable.Columns.Add("rate", typeof(decimal));
            dataTable.Columns.Add("unit", typeof(decimal));
            dataTable.Columns.Add("date", typeof(System.DateTime));
            foreach (var currency in currencies)
            {
                // Only symbols of at most three characters become rows; longer ones are skipped,
                // so the table can have fewer rows than records.
                if (currency.FromSymbol.Length <= 3)
                {
                    var row = dataTable.NewRow();
                    row["isoCode"] = currency.FromSymbol;
                    row["rate"] = currency.Rate;
                    row["unit"] = currency.Units;
                    row["date"] = currency.ExchangeDate;
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }
    }
}
