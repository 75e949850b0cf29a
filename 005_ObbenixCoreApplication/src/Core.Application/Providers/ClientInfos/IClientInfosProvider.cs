/*
 * Contract for loading a single ClientInfo DTO; the call takes only a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

using DTO = Obbenix.Core.Application.Providers.ClientInfos.DTO;

namespace Obbenix.Core.Application.Providers.ClientInfos
{
    public interface IClientInfosProvider
    {
        Task<DTO.ClientInfo> Get(CancellationToken cacellationToken);
    }
}
