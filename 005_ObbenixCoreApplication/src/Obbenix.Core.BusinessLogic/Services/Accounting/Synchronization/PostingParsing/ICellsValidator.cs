/*
 * Declares a yes-or-no validity check over a set of cells.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Server.Domain.Accounting.Synchronization.PostingParsing
{
    public interface ICellsValidator
    {
        Boolean IsValid(IEnumerable<ICell> cells);
    }
}
