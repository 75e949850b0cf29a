using System.Threading;
using System.Threading.Tasks;
using MelroVik.ClientLibrary.Services;

namespace MelroVik.Client.Services.HealthCheck
{
    public interface IHealthCheckService
    {
        Task<bool> IsAvailable(CancellationToken cancellationToken = default);
    }

    public class HealthCheckService : IHealthCheckService
    {
        private const string METHOD_NAME = "health";
        private readonly IApiClient _restClient;

        public HealthCheckService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<bool> IsAvailable(CancellationToken cancellationToken = default)
        {
            try
            {
                await _restClient.Get<object>(METHOD_NAME, cancellationToken);
                return true;
            }
            catch (ApiException)
            {
                return false;
            }
        }
    }
}
