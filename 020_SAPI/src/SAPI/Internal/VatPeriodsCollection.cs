/*
 * Holds VAT rates grouped into periods by start date and finds the rate set in force on a date.
 * AddPeriod rebuilds the whole range map after each addition, and both lookups search that map by
 * the date part of their argument.
 */
namespace DradaVel.SAPI.Internal;

using System;
using System.Collections.Generic;
using System.Linq;

internal class VatPeriodsCollection
{
    private IDictionary<Range, VatPeriod> _periods = new Dictionary<Range, VatPeriod>();

    public void Reset()
    {
        this._periods.Clear();
    }

    public void AddPeriod(DateTime dateFrom, IEnumerable<VAT> vats)
    {
        var periods = this._periods.Values
            .Append(new VatPeriod(dateFrom, vats))
            .OrderBy(x => x.DateFrom)
            .ToList();

        // Rebuilt ranges cover the whole calendar. The earliest period also covers everything
        // before its start, the latest runs to MaxValue, and every other period ends the day
        // before the next one starts.
        this._periods.Clear();
        for (var i = 0; i < periods.Count; i++)
        {
            bool first = i == 0;
            bool last = i == periods.Count - 1;

            var rangeFrom = first ? DateTime.MinValue : periods[i].DateFrom;
            var dateTo = last ? DateTime.MaxValue : periods[i + 1].DateFrom.AddDays(-1);
            Range r = new Range(rangeFrom, dateTo);
            this._periods.Add(r, periods[i]);
        }
    }

    public DataRowList<VAT> GetVatRates(DateTime periodDate)
    {
        var result = new DataRowList<VAT>();
        var pair = this._periods.FirstOrDefault(x => x.Key.Contains(periodDate.Date));
        // An empty list comes back only when no period has been added.
        if (pair.Value != null)
        {
            result.AddRange(pair.Value.VatByCode.Values);
        }
        return result;
    }

    public VAT? GetVat(string code, DateTime transactionDate)
    {
        // First throws InvalidOperationException when no period has been added; an unknown code
        // yields null instead.
        return this._periods.First(x => x.Key.Contains(transactionDate.Date)).Value.Get(code);
    }

    private class Range
    {
        private readonly DateTime _dateFrom;
        private readonly DateTime _dateTo;

        public Range(DateTime dateFrom, DateTime dateTo)
        {
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        public bool Contains(DateTime date)
        {
            return date >= _dateFrom && date <= _dateTo;
        }
    }

    private class VatPeriod
    {
        public DateTime DateFrom { get; }
        public IDictionary<string, VAT> VatByCode { get; }

        public VatPeriod(DateTime dateFrom, IEnumerable<VAT> vats)
        {
            DateFrom = dateFrom;
            // Codes are keyed in lower case, so lookups ignore case, and two codes that differ
            // only in case make ToDictionary throw.
            VatByCode = vats.ToDictionary(x => x.Code.ToLower());
        }

        public VAT? Get(string code)
        {
            this.VatByCode.TryGetValue(code.ToLower(), out var value);
            return value;
        }
    }
}
