/*
 * Contract for loading the ClientConfig, taking only a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Providers
{
    public interface IClientConfigProvider
    {
        Task<ClientConfig> Get(CancellationToken cacellationToken);
    }
}
