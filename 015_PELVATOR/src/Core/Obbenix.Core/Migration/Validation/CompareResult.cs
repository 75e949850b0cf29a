/*
 * Pairs a source item with its target counterpart; the comparers use a null Target to mean that no
 * match was found.
 */
namespace Obbenix.Core.Migration.Validation
{
    public class CompareResult<T>
    {
        public CompareResult(T source, T target)
        {
            Source = source;
            Target = target;
        }
    
        public T Source { get; }
        public T Target { get; }
    }
}
