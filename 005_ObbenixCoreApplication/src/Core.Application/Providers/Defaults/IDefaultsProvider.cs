/*
 * Contract for loading a DefaultsInfo DTO; it takes no argument besides the cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using DTO = Obbenix.Core.Application.Providers.Defaults.DTO;

namespace Obbenix.Core.Application.Providers.Defaults
{
    public interface IDefaultsProvider
    {
        Task<DTO.DefaultsInfo> Get(CancellationToken cacellationToken);
    }
}
