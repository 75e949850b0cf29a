/*
 * VAT setup valid from one start date, indexed for lookup by Vat: rates are keyed by their Vat,
 * and groups are keyed by each Vat they contain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatPeriod
    {
        public VatPeriod(DateTime dateFrom, IEnumerable<VatGroup> vatGroups, IEnumerable<VatRate> vatRates)
        {
            DateFrom = dateFrom;

            VatGroups = new Dictionary<Vat, IReadOnlyCollection<VatGroup>>();
            // ToDictionary throws ArgumentException when two rates share the same Vat.
            VatRates = vatRates.ToDictionary(r => r.Vat);

            foreach (VatGroup vatGroup in vatGroups)
            {
                foreach (Vat vat in vatGroup.Vats)
                {
                    // A group is added once for each Vat it lists, so a group with two Vats
                    // appears under both keys. The later cast holds because only List instances
                    // are stored here.
                    if (!VatGroups.TryGetValue(vat, out IReadOnlyCollection<VatGroup> vatGroupList))
                    {
                        vatGroupList = new List<VatGroup>();
                        VatGroups[vat] = vatGroupList;
                    }

                    ((List<VatGroup>)vatGroupList).Add(vatGroup);
                }
            }
        }

        public DateTime DateFrom { get; }

        public IDictionary<Vat, IReadOnlyCollection<VatGroup>> VatGroups { get; }

        public IDictionary<Vat, VatRate> VatRates { get; }
    }
}
