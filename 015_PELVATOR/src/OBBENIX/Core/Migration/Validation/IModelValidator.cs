/*
 * Validates a source ModelData against a target ModelData and returns a bool; it runs under a
 * cancellation token.
 */
namespace Obbenix.Core.Migration.Validation
{
    using System.Threading;

    using Model;

    public interface IModelValidator
    {
        bool Validate(ModelData sourceModel, ModelData targetModel, CancellationToken cancellationToken);
    }
}
