/*
 * Declares building one parsed posting from a sequence of cells.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface IPostingFactory
    {
        IPosting CreatePosting(IEnumerable<ICell> cells);
    }
}
