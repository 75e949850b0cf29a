/*
 * Contract that accepts ModelData for an IView, the counterpart of ISource's GetModelData.
 */
using System.Threading;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Abstractions
{
    public interface ITarget
    {
        void SetModelData(IView view, ModelData modelData, CancellationToken cancellationToken);
    }
}
