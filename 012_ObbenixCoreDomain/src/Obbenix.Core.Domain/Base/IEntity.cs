/*
 * Declares an identity contract that exposes a read-only identifier of any type.
 */
namespace Obbenix.Core.Domain
{
    public interface IEntity<T>
    {
        T Id { get; }
    }
}
