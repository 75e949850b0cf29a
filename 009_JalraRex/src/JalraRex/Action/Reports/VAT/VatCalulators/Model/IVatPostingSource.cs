/*
 * Declares a source returning read-only Postings for given Vat entries and a DateRange.
 */
using System.Collections.Generic;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public interface IVatPostingSource
    {
        IReadOnlyCollection<Posting> GetVatPostings(IEnumerable<Vat> vats, DateRange dateRange);
    }
}
