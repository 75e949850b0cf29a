/*
 * VAT settings starting at DateFrom, grouping the rates and groups of that period. Null lists
 * become empty ones, so neither collection is null after construction.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Model.Vats
{
    public class VatPeriod
    {
        public VatPeriod(DateTime dateFrom, List<VatRate> vatRates = null, List<VatGroup> vatGroups = null)
        {
            DateFrom = dateFrom;
            VatRates = vatRates ?? new List<VatRate>();
            VatGroups = vatGroups ?? new List<VatGroup>();
        }

        public DateTime DateFrom { get; }
        public List<VatRate> VatRates { get; }
        public List<VatGroup> VatGroups { get; }
    }
}
