using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.CustomerLicense.DTO;

namespace MelroVik.Client.Services.CustomerLicense
{
    public interface ICustomerLicenseService
    {
        Task PostCustomerLicenseInfo(CustomerLicenseInfo customerLicenseInfo, CancellationToken cancellationToken = default);
    }

    public class CustomerLicenseService : ICustomerLicenseService
    {
        private const string METHOD_NAME = "customerlicense";
        private readonly IApiClient _restClient;

        public CustomerLicenseService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task PostCustomerLicenseInfo(CustomerLicenseInfo customerLicenseInfo, CancellationToken cancellationToken = default)
        {
            return _restClient.Post(METHOD_NAME, customerLicenseInfo, cancellationToken);
        }
    }
}
