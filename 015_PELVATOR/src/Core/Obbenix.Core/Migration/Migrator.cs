/*
 * Runs a migration in two steps: the source builds the model data, then the target receives it.
 * Both calls share the same view and cancellation token.
 */
using System.Threading;
using Obbenix.Core.Migration.Abstractions;

namespace Obbenix.Core.Migration
{
    public class Migrator : IMigrator
    {
        private readonly IView _view;

        public Migrator(IView view)
        {
            _view = view;
        }

        public void Migrate(ISource source, ITarget target, CancellationToken cancellationToken)
        {
            var modelData = source.GetModelData(_view, cancellationToken);
            target.SetModelData(_view, modelData, cancellationToken);
        }
    }
}
