/*
 * Value object holding a VAT group code, its Vat entries and a single Rate averaged over the
 * supplied rates. Both constructors go through AddVatRates, which collects each rate's Vat, sums
 * the rates from Rate.Empty and divides the total by the count.
 */
using System.Collections.Generic;
using System.Linq;

using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatGroup : ValueObject
    {
        private List<Vat> _vats = new List<Vat>();

        public VatGroup(string code)
            : this(code, Enumerable.Empty<VatRate>())
        {
        }

        public VatGroup(string code, IEnumerable<VatRate> vatRates)
        {
            Code = code;
            AddVatRates(vatRates);
        }

        private void AddVatRates(IEnumerable<VatRate> vatRates)
        {
            // With no rates, Vats stays empty and Rate is never assigned, which also avoids
            // dividing by zero.
            if (!vatRates.Any())
            {
                return;
            }

            _vats = new List<Vat>();
            Rate rate = Rate.Empty;
            foreach (var item in vatRates)
            {
                _vats.Add(item.Vat);
                rate += item.Rate;
            }

            Rate = rate / _vats.Count;
        }

        public string Code { get; }

        public IReadOnlyCollection<Vat> Vats => _vats;

        public Rate Rate { get; private set; }
    }
}
