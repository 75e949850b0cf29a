/*
 * Declares building one posting from a set of parsed cells.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface IPostingFactory
    {
        IPosting CreatePosting(IEnumerable<ICell> cells);
    }
}
