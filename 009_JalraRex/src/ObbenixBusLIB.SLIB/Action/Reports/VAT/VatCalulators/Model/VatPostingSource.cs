/*
 * Loads the VAT postings for the given Vats and date range through the posting finder and returns
 * them sorted by Date, earliest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxtaVik;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatPostingSource : IVatPostingSource
    {
        private readonly IPostingFinder _postingFinder;

        public VatPostingSource(IPostingFinder postingFinder)
        {
            _postingFinder = postingFinder;
        }

        public IReadOnlyCollection<Posting> GetVatPostings(IEnumerable<Vat> vats, DateRange dateRange)
        {
            var postingFilter = PostingFilter.CreateVatPostingFilter(dateRange, vats, Array.Empty<TzPostingType>());
            // OrderBy is stable, so postings on the same date keep the order the finder returned.
            return _postingFinder.FindPostings(postingFilter).OrderBy(p => p.Date).ToList();
        }
    }
}
