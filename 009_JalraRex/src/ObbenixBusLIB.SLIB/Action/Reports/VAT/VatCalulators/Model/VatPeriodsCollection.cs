/*
 * Looks up VAT groups and rates for a date by finding the VatPeriod in force. Periods are loaded
 * from the finder on the first lookup, sorted by start date and turned into back-to-back ranges.
 * The last matched period is cached, so a run of dates within one period skips the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatPeriodsCollection : IVatPeriodsCollection
    {
        private readonly IVatPeriodFinder _vatPeriodFinder;
        private IList<RangedPeriod> _vatPeriods;

        /// <summary>
        /// Null until the first lookup; a null value here is what triggers InitVatPeriods.
        /// </summary>
        private RangedPeriod _lastVatPeriod;

        public VatPeriodsCollection(IVatPeriodFinder vatPeriodFinder)
        {
            _vatPeriodFinder = vatPeriodFinder;
        }

        public IReadOnlyCollection<VatGroup> GetVatGroups(DateTime date, Vat vat)
        {
            if (GetVatPeriod(date).VatGroups.TryGetValue(vat, out IReadOnlyCollection<VatGroup> vatGroups))
            {
                return vatGroups;
            }

            // An unknown Vat yields an empty array rather than null.
            return new VatGroup[0];
        }

        public IReadOnlyCollection<VatGroup> GetVatGroups(DateTime date)
        {
            // Distinct removes the repeats that arise because a group is indexed under each of its
            // Vats.
            return GetVatPeriod(date).VatGroups.Values.SelectMany(v => v).Distinct().ToList();
        }

        public VatRate GetVatRate(DateTime date, Vat vat)
        {
            if (GetVatPeriod(date).VatRates.TryGetValue(vat, out VatRate vatRate))
            {
                return vatRate;
            }

            // An unknown Vat gives VatRate.Empty, with rate 0/0 and not input tax.
            return VatRate.Empty;
        }

        private VatPeriod GetVatPeriod(DateTime date)
        {
            if (_lastVatPeriod == null)
            {
                InitVatPeriods();
                // Single throws when no range or more than one range contains the date, for
                // example when the finder returns no periods.
                _lastVatPeriod = _vatPeriods.Single(p => p.DateRange.Contains(date));
            }
            else if (!_lastVatPeriod.DateRange.Contains(date))
            {
                _lastVatPeriod = _vatPeriods.Single(p => p.DateRange.Contains(date));
            }

            return _lastVatPeriod.VatPeriod;
        }

        private void InitVatPeriods()
        {
            _vatPeriods = new List<RangedPeriod>();
            List<VatPeriod> vatPeriods = _vatPeriodFinder.GetVatPeriods().OrderBy(p => p.DateFrom).ToList();

            for (int i = 0; i < vatPeriods.Count; i++)
            {
                VatPeriod period = vatPeriods[i];
                DateTime dateFrom = i == 0 ? DateTime.MinValue : period.DateFrom;
                // The first range starts at MinValue and the last ends at MaxValue, and every
                // other range ends one day before the next period starts. Periods starting on day
                // A and day B therefore cover MinValue to B minus one day, and B to MaxValue.
                DateTime dateUntil = i == vatPeriods.Count - 1 ? DateTime.MaxValue : vatPeriods[i + 1].DateFrom.AddDays(-1);
                _vatPeriods.Add(new RangedPeriod(new DateRange(dateFrom, dateUntil), period));
            }
        }

        private class RangedPeriod
        {
            #region Constructors

            public RangedPeriod(DateRange dateRange, VatPeriod vatPeriod)
            {
                DateRange = dateRange;
                VatPeriod = vatPeriod;
            }

            #endregion Constructors

            #region Properties

            public DateRange DateRange { get; }

            public VatPeriod VatPeriod { get; }

            #endregion Properties
        }
    }
}
