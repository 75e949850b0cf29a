/*
 * Wraps a currency row and exposes its code, name and unit. These are read from the row on each
 * access, so later edits to the row show up at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    public class Currency
    {
        public Currency(TzDataRow dataRow)
        {
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));
            Rates = new List<CurrencyRate>();
        }
        public TzDataRow DataRow { get; }
        public string Code => DataRow[TzCurrencyFilter.cFWAEKurzBez].StringTrimValue;
        public string Name => DataRow[TzCurrencyFilter.cFWAEBezeichnung].StringTrimValue;
        public decimal Unit => DataRow[TzCurrencyFilter.fEinheit].DecimalValue;
        /// <summary>
        /// Starts empty and can be changed in place; AccountProvider reads and writes the first
        /// entry as the current rate.
        /// </summary>
        public List<CurrencyRate> Rates { get; }
    }
}
