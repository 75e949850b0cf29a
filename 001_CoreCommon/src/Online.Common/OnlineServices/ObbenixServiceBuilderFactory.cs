using System;
using System.Net.Http;
using MelroVik.Client.Config;
using MelroVik.Client.Services;
using MelroVik.Client.Services.AppUpdate;
using MelroVik.Client.Services.CompanyAddress;
using MelroVik.Client.Services.CustomerLicense;
using MelroVik.Client.Services.HealthCheck;
using MelroVik.Client.Services.Masterdata;
using MelroVik.ClientLibrary.AuthorizationProviders;
using MelroVik.ClientLibrary.Services;
using MelroVik.ClientLibrary.Services.Masterdata;
using Obbenix.Core.Common.OnlineServices.SystemInfo;

namespace Obbenix.Core.Common.OnlineServices
{
    public interface IObbenixServiceBuilderFactory
    {
        ObbenixServiceBuilder CreateBuilder();
    }

    /// <summary>
    /// Creates the MelroVik service clients for the API gateway; the licence signs in at the identity server.
    /// </summary>
    public class ObbenixServiceBuilderFactory : IObbenixServiceBuilderFactory
    {
        private static readonly HttpClient HttpClient = new HttpClient();
        private readonly IApiClient _apiClient;

        public ObbenixServiceBuilderFactory(ILicenseInfoProvider licenseInfoProvider, Uri apiGateWayUrl, Uri identityUrl)
        {
            var settings = new Settings
            {
                ClientId = licenseInfoProvider.LicenseId,
                ClientSecret = licenseInfoProvider.InstallCode,
                CompanyName = licenseInfoProvider.CompanyName,
            };
            var configProvider = new ConfigProvider(HttpClient, identityUrl, settings);
            _apiClient = new ApiClient(HttpClient, apiGateWayUrl, configProvider, new RequestConfig());
        }

        public ObbenixServiceBuilder CreateBuilder()
        {
            return new ObbenixServiceBuilder(_apiClient);
        }
    }

    public class ObbenixServiceBuilder
    {
        private readonly IApiClient _apiClient;

        public ObbenixServiceBuilder(IApiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public IBankSettingsService CreateBankSettingsService() => new BankSettingsService(_apiClient);
        public ICompanyInformationService CreateCompanyInformationService() => new CompanyInformationService(_apiClient);
        public IBanksService CreateBankService() => new BanksService(_apiClient);
        public ICurrenciesService CreateCurrenciesService() => new CurrenciesService(_apiClient);
        public IHealthCheckService CreateHealthCheckService() => new HealthCheckService(_apiClient);
        public IAppUpdateService CreateAppUpdateService() => new AppUpdateService(_apiClient);
        public ICustomerLicenseService CreateCustomerLicenseService() => new CustomerLicenseService(_apiClient);
    }
}
