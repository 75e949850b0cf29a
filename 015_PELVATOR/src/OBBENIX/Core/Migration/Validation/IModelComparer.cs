/*
 * Compares source and target model sequences and returns the items that differ as CompareResult
 * values.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Validation
{
    public interface IModelComparer<T>
    {
        IEnumerable<CompareResult<T>> FindDifferent(IEnumerable<T> sourceModels, IEnumerable<T> targetModels);
    }
}
