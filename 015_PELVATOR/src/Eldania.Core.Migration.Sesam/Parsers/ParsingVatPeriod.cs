/*
 * Wraps a VatPeriod with its DateRange and maps source VAT codes to the period's VatRate objects.
 * AddVatRate keeps at most one rate per Vat.Code. A new source code whose Vat.Code already exists
 * in the period maps to the existing rate. Otherwise the rate is added to the period and its Vat
 * is linked into the groups named by the templates. GetVatRateByCode returns null for codes never
 * added.
 */
using System.Collections.Generic;
using System.Linq;

using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers.Vats
{
    public class ParsingVatPeriod
    {
        /// <summary>
        /// Keys are source codes, and several keys may point to the same VatRate.
        /// </summary>
        private IDictionary<string, VatRate> _ratesBySesamCode = new Dictionary<string, VatRate>();

        public ParsingVatPeriod(DateRange dateRange, System.DateTime dateFrom, List<VatRate> vatRates, List<VatGroup> vatGroup)
        {
            DateRange = dateRange;
            VatPeriod = new VatPeriod(dateFrom, vatRates, vatGroup);
        }

        public DateRange DateRange { get; set; }

        public VatRate GetVatRateByCode(string sesamCode)
        {
            _ratesBySesamCode.TryGetValue(sesamCode, out var vatRate);

            return vatRate;
        }

        public VatPeriod VatPeriod { get; }

        public void AddVatRate(string sesamCode, VatRate vatRate, IEnumerable<VatGroup> linkedGroups)
        {
            // The first mapping for a source code wins, and later calls with that code change
            // nothing.
            if (_ratesBySesamCode.ContainsKey(sesamCode))
            {
                return;
            }

            // find equvivalent
            var existingVatRate = VatPeriod.VatRates.SingleOrDefault(r => r.Vat.Code == vatRate.Vat.Code);
            if (existingVatRate != null)
            {
                // A reused rate gets no new group links, so linkedGroups is ignored in this case.
                _ratesBySesamCode.Add(sesamCode, existingVatRate);
                return;
            }

            VatPeriod.VatRates.Add(vatRate);
            _ratesBySesamCode.Add(sesamCode, vatRate);

            // Groups are matched by Code and created empty when missing. The Vat is added only if
            // the group does not already hold it.
            foreach (var templateGroup in linkedGroups)
            {
                var group = VatPeriod.VatGroups.SingleOrDefault(g => g.Code == templateGroup.Code);
                if (group == null)
                {
                    group = new VatGroup(templateGroup.Code);
                    VatPeriod.VatGroups.Add(group);
                }

                if (!group.Vats.Contains(vatRate.Vat))
                {
                    group.Vats.Add(vatRate.Vat);
                }
            }
        }

        /// <summary>
        /// Prints DateFrom as a short date in the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0:d}", VatPeriod.DateFrom.Date);
        }
    }
}
