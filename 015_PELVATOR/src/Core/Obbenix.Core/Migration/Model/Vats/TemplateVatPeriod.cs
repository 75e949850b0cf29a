/*
 * VAT template period starting at DateFrom, holding its rates and groups.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Vats
{
    public class TemplateVatPeriod
    {
        public TemplateVatPeriod(DateTime dateFrom, List<TemplateVatRate> vatRates, List<VatGroup> vatGroups)
        {
            DateFrom = dateFrom;
            // The passed lists are stored as they are, not copied; null becomes a new empty list,
            // so VatRates and VatGroups are never null.
            VatRates = vatRates ?? new List<TemplateVatRate>();
            VatGroups = vatGroups ?? new List<VatGroup>();
        }

        public DateTime DateFrom { get; }

        public List<TemplateVatRate> VatRates { get; }
        public List<VatGroup> VatGroups { get; }
    }
}
