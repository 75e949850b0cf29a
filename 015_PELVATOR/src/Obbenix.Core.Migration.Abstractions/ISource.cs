/*
 * Disposable contract that returns ModelData for an IView, with cancellation support.
 */
using System;
using System.Threading;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Abstractions
{
    public interface ISource : IDisposable
    {
        ModelData GetModelData(IView view, CancellationToken cancellationToken);
    }
}
