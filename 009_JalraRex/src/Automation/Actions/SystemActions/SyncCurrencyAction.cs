/*
 * Pushes currency rates for the current client. The client's foreign currency code picks a rate
 * table, which is fetched once per code and cached. The table is then sent, with the client GUID,
 * in a currency-rate sync query. Reset empties the cache, so the next run fetches again for the
 * current day.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using DradeRia.Types;
using JalraRex;

namespace RenvaVex
{
    public class SyncCurrencyAction : IResetableAutomationAction
    {
        public string ActionName { get { return "Sync currencies"; } }
        private IDictionary<String, DataTable> _tableRates = new Dictionary<String, DataTable>();
        /// <summary>
        /// Set only at construction or Reset, so an instance that stays alive keeps asking for the
        /// same day's rates.
        /// </summary>
        private DateTime _rateDate = DateTime.Today;

        public async Task Execute(AutomationManager manager, ISettings settings, TzNetClient TZ_CI, CancellationToken cancellationToken)
        {
            var set = settings as SyncCurrencySettings;

            string keyCurrencyCode = TZ_CI.sqlHelper.ClientCache.FindClient(TZ_CI.ClientGUID)[TzClientFrnFilter.ForeignCurrencyCode].StringTrimValue;

            // Daily versus monthly is read only on the first fetch for a code; later runs reuse
            // the cached table.
            if (!_tableRates.ContainsKey(keyCurrencyCode))
            {
                _tableRates[keyCurrencyCode] = await CurrencyTableRetreiver.GetCurrencyTable(
                    keyCurrencyCode,
                    isMonthlyRate: !set.IsDailyRate,
                    date: this._rateDate,
                    cancellationToken);
            }

            using (var query = TZ_CI.CreateQuery(TzCommand.CurrencyRateSync))
            {
                var client = query.DS.Tables.Add("Client");

                client.Columns.Add("GUID", typeof(Guid));

                client.Rows.Add(new object[] {
                            TZ_CI.ClientGUID });

                // A DataTable can belong to only one DataSet, so the cached table is copied
                // instead of attached.
                query.DS.Tables.Add(_tableRates[keyCurrencyCode].Copy());

                using (TzQuery query2 = TZ_CI.ProcessQuery(query, true))
                {
                    if (query2.Result != TzCommandError.NoError)
                    {
                        string error = query2.GetErrorMessage(false);

                        throw new Exception("Error: " + error);
                    }
                }
            };
        }

        public void Reset()
        {
            this._tableRates = new Dictionary<String, DataTable>();
            this._rateDate = DateTime.Today;
        }
    }

}
