/*
 * Declares a check that decides whether a set of cells is valid.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Application.Services.Accounting.Synchronization.PostingParsing
{
    public interface ICellsValidator
    {
        bool IsValid(IEnumerable<ICell> cells);
    }
}
