using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.CustomerLicense.DTO;

namespace Obbenix.Core.Common.OnlineServices.SystemInfo
{
    /// <summary>
    /// Collects the installation's system info and sends it to the cloud.
    /// </summary>
    public class SystemInfoService : ISystemInfoService
    {
        private readonly IObbenixServiceBuilderFactory _serviceBuilderFactory;
        private readonly ILicenseInfoProvider _licenseInfoProvider;
        private readonly IFrameworkVersionsProvider _frameworkVersionsProvider;
        private readonly IEnvironmentVersionProvider _environmentVersionProvider;
        private readonly ISqlServerInfoProvider _sqlServerInfoProvider;
        private readonly IObbenixInfoProvider _obbenixInfoProvider;

        public SystemInfoService(IObbenixServiceBuilderFactory serviceBuilderFactory, ILicenseInfoProvider licenseInfoProvider,
            IFrameworkVersionsProvider frameworkVersionsProvider, IEnvironmentVersionProvider environmentVersionProvider,
            ISqlServerInfoProvider sqlServerInfoProvider, IObbenixInfoProvider obbenixInfoProvider)
        {
            _serviceBuilderFactory = serviceBuilderFactory;
            _licenseInfoProvider = licenseInfoProvider;
            _frameworkVersionsProvider = frameworkVersionsProvider;
            _environmentVersionProvider = environmentVersionProvider;
            _sqlServerInfoProvider = sqlServerInfoProvider;
            _obbenixInfoProvider = obbenixInfoProvider;
        }

        public Task PostSystemInfo(CancellationToken token)
        {
            return _serviceBuilderFactory.CreateBuilder().CreateCustomerLicenseService().PostCustomerLicenseInfo(GetSystemInfo(), token);
        }

        public CustomerLicenseInfo GetSystemInfo()
        {
            var version = _obbenixInfoProvider.Version;
            return new CustomerLicenseInfo
            {
                LicenseId = _licenseInfoProvider.LicenseId,
                InstallCode = _licenseInfoProvider.InstallCode,
                CompanyName = _licenseInfoProvider.CompanyName,
                ObbenixVersion = version.ToString(3),
                SubVersion = version.Revision.ToString(),
                Is64 = _obbenixInfoProvider.Is64,
                FrameworkVersions = _frameworkVersionsProvider.GetFrameworkVersions(),
                WindowsVersion = _environmentVersionProvider.GetWindowsVersion(),
                SqlServerVersions = _sqlServerInfoProvider.GetSqlServersInfo(),
            };
        }
    }
}
