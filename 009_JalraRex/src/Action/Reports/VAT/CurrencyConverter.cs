/*
 * Converts a VAT amount pair between currencies for one client, using either a fixed rate or a
 * daily rate looked up by currency and date. An amount already in the key currency passes through
 * untouched. Otherwise the first conversion loads that client's currencies and rates through the
 * shared TzDBManager into a daily-rate manager, which is kept for later calls. Net and VAT amounts
 * are each converted with the rate and the currency's unit, and the VAT rate is kept.
 */
using System;
using JalraRex.Action.Reports.VAT.VatCalulators;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;
using IxtaVik;

namespace JalraRex.Action.Reports.VAT
{
    public class CurrencyConverter : ICurrencyConverter
    {
        readonly TzDBManager _dbm;
        /// <summary>
        /// Null until the first conversion of a non-key currency, then reused for the lifetime of
        /// this converter.
        /// </summary>
        TzCurrencyDailyRateManager _currManager;
        readonly int _clientID;
        readonly int _keyCurrencyID;
        /// <summary>
        /// When set, this rate replaces every daily-rate lookup, whatever the currency or date.
        /// </summary>
        readonly decimal? _fixedRate;
        
        public CurrencyConverter(TzDBManager dbm, int clientID, int keyCurrencyID, decimal? fixedRate = null)
        {
            _dbm = dbm;
            _clientID = clientID;
            _keyCurrencyID = keyCurrencyID;
            _fixedRate = fixedRate;
        }

        public Amount Convert(Amount amount, Currency currency, DateTime date)
        {
            // This check comes before CheckManager, so key-currency amounts never touch the
            // database.
            if (currency.Id == _keyCurrencyID)
                return amount;

            // The data is loaded even when a fixed rate is set, because the check happens before
            // the rate is chosen.
            CheckManager();

            decimal rate = _fixedRate ?? _currManager.GetRate(currency.Id, date);
            decimal vatAmount = TzFormat.CalcFCAmount(amount.VatAmount, rate, currency.Unit);
            return new Amount
            (
                TzFormat.CalcFCAmount(amount.NetAmount, rate, currency.Unit),
                vatAmount,
                amount.Rate
            );
        }

        void CheckManager()
        {
            if (_currManager == null)
            {
                _currManager = new TzCurrencyDailyRateManager();
                // The caller's TzDBManager is reconfigured in place: its Table, SelFlt and
                // Criteria are set for each query.
                _dbm.Table = TzTable.Currency;
                _dbm.SelFlt = _dbm.SelFlt.Empty | TzCurrencyFilter.Fcid | TzCurrencyFilter.ClntId | TzCurrencyFilter.Unit | TzCurrencyFilter.Name;
                _dbm.Criteria.Add(TzCurrencyFilter.ClntId, TzSQLOperator.Equal, _clientID);
                _dbm.dbSelect(out TzDataTable currs).ThrowExceptionIfError();
                
                _dbm.Table = TzTable.CurrRate;
                _dbm.SelFlt = _dbm.SelFlt.Empty | TzCurrencyRateFilter.ClntId | TzCurrencyRateFilter.Date | TzCurrencyRateFilter.Rate;
                _dbm.Criteria.Add(TzCurrencyRateFrnFilter.ClntId, TzSQLOperator.Equal, _clientID);
                _dbm.dbSelect(out TzDataTable rates).ThrowExceptionIfError();

                // From here on, rates are looked up by currency id and date from these two result
                // tables, without further queries.
                _currManager.AddData(currs, rates);
            }
        }
    }
}
