/*
 * Shows a set of CompareResult items, the same type that IModelComparer returns.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Validation
{
    public interface IDifferenceView<T>
    {
        void Show(IEnumerable<CompareResult<T>> differentItems);
    }
}
