/*
 * Produces a target-side ModelData under a cancellation token, the same type that IModelValidator
 * takes.
 */
namespace Obbenix.Core.Migration.Validation
{
    using System.Threading;

    using Model;

    public interface ITargetModelProvider
    {
        ModelData GetModel( CancellationToken cancellationToken );
    }
}
