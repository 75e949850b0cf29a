/*
 * Declares an asynchronous, cancellable lookup of one entity by its identifier.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Data.Generic
{
    public interface IRepository<TType, IdType>
    {
        Task<TType> GetById(IdType id, CancellationToken cancellationToken);
    }
}
