/*
 * Declares a lookup that takes a PostingFilter and returns read-only Postings.
 */
using System.Collections.Generic;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public interface IPostingFinder
    {
        IReadOnlyCollection<Posting> FindPostings(PostingFilter postingFilter);
    }
}
