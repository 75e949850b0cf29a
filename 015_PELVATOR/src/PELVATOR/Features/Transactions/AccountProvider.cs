/*
 * Wraps a table of account rows as Account objects and looks them up by row ID or by code. The
 * constructor needs the DataContext's currency, VAT and cost center providers to be built already.
 * It resolves each account's currency through the shared CurrencyProvider and may add or change
 * currencies there, so later accounts with the same currency ID reuse that object. Lookups are
 * linear scans that return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    public class AccountProvider : IDisposable
    {
        public Account this[int id] => FindById(id);
        public Account this[string code] => FindByCode(code);
        public DataTable Table { get; private set; }
        /// <summary>
        /// Returns a new array on each call, so callers cannot change the internal list through it.
        /// </summary>
        public Account[] Accounts => _accounts.ToArray();
        readonly List<Account> _accounts = new List<Account>();
        public AccountProvider(DataContext provider, DataTable dt_Account)
        {
            // Keeps a copy of the incoming table, and Dispose releases only this copy.
            Table = dt_Account.Copy();
            foreach (var dr_Account in new TzDataTable(dt_Account).Rows)
            {
                var currencyId = dr_Account[TzAccountFilter.iFID_FRNCurrency].IntValue;
                var currency = provider.CurrencyProvider[currencyId];
                // An unknown currency ID gets a new currency whose rate comes from the account
                // row. It is registered so that later accounts with the same ID find it.
                if (currency == null)
                {
                    var dr_Currency = new TzDataRow(TzTable.FRNCurrency) { ID = currencyId };
                    dr_Currency[TzCurrencyFilter.fAUSRate].Value = dr_Account[TzAccountFrnFilter.ExchangeRate].DecimalValue;
                    currency = new Currency(dr_Currency);
                    provider.CurrencyProvider.Add(currency);
                }
                // A currency with no code takes its rate and code from this account row. Because
                // the object is shared, other accounts in that currency see the change too.
                if (currency.Code.IsEmpty())
                {
                    var exchangeRate = dr_Account[TzAccountFrnFilter.ExchangeRate].DecimalValue;
                    currency.Rates[0].Rate = exchangeRate;
                    currency.DataRow[TzCurrencyFilter.fAUSRate].Value = exchangeRate;
                    currency.DataRow[TzCurrencyFilter.cFWAEKurzBez].Value = dr_Account[TzAccountFrnFilter.AccountCurrency].StringValue;
                }
                var account = new Account(dr_Account, currency, provider.VatProvider[dr_Account[TzAccountFilter.iFID_AUSVATS].IntValue], provider.CostCenterProvider[dr_Account[TzAccountFilter.iFID_Costs1].IntValue]);
                _accounts.Add(account);
            }
        }
        /// <summary>
        /// Returns null when no account has this ID, and the first match when several do.
        /// </summary>
        public Account FindById(int accountFID) => _accounts.Where(a => a.DataRow.ID == accountFID).FirstOrDefault();
        /// <summary>
        /// Compares codes with ordinal, case-sensitive string equality and returns null when
        /// nothing matches.
        /// </summary>
        public Account FindByCode(string code) => _accounts.Where(a => a.Code == code).FirstOrDefault();
        public void Dispose()
        {
            Table?.Dispose();
            Table = null;
        }

    }
}
