/*
 * Declares date-keyed lookups: VatGroups for a date, VatGroups for a date and a Vat, and one
 * VatRate for a date and a Vat.
 */
using System;
using System.Collections.Generic;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public interface IVatPeriodsCollection
    {
        IReadOnlyCollection<VatGroup> GetVatGroups(DateTime date);
        IReadOnlyCollection<VatGroup> GetVatGroups(DateTime date, Vat vat);
        VatRate GetVatRate(DateTime date, Vat vat);
    }
}
