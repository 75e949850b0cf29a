/*
 * Contract for moving data from an ISource to an ITarget, with cancellation.
 */
using System.Threading;

namespace Obbenix.Core.Migration.Abstractions
{
    public interface IMigrator
    {
        void Migrate(ISource source, ITarget target, CancellationToken cancellationToken);
    }
}
