/*
 * Static registry that builds the online-service objects and exposes them through properties with
 * private setters. InitializeMelroVik is the only place any of them is assigned, so all are null
 * until it runs. It first creates the license provider and the builder factory, then the local
 * info providers, and feeds all of these into the system-info service. Finally it uses one builder
 * from that factory to create the remote services and the update stack.
 */
using System;
using System.Collections.Generic;

using Obbenix.Core.Common.OnlineServices;
using Obbenix.Core.Common.OnlineServices.SystemInfo;
using Obbenix.Core.Common.OnlineServices.UpdateService;
using MelroVik.Client.Services.AppUpdate;
using MelroVik.Client.Services.CompanyAddress;
using MelroVik.Client.Services.HealthCheck;
using MelroVik.Client.Services.Masterdata;
using MelroVik.ClientLibrary;
using MelroVik.ClientLibrary.Services.Masterdata;

using IxtaVik;

namespace TelbeNix.Core.Online
{
  public static class ServiceLocator
  {
    public static ISystemInfoService SystemInfoService { get; private set; }

    public static ICompanyInformationService CompanyInformationService { get; private set; }

    public static IBankSettingsService BankSettingsService { get; private set; }

    public static IUpdateProvider UpdateProvider { get; private set; }

    public static IUpdateService UpdateService { get; private set; }

    public static IBanksService BanksService { get; private set; }

    public static IHealthCheckService HealthCheckService { get; private set; }

    internal static IObbenixServiceBuilderFactory ObbenixServiceBuilderFactory { get; private set; }
    internal static ILicenseInfoProvider LicenseInfoProvider { get; private set; }
    internal static IFrameworkVersionsProvider FrameworkVersionsProvider { get; private set; }
    internal static IEnvironmentVersionProvider EnvironmentVersionProvider { get; private set; }
    internal static ISqlServerInfoProvider SqlServerInfoProvider { get; private set; }
    internal static IObbenixInfoProvider ObbenixInfoProvider { get; private set; }

    /// <summary>
    /// Calling it again replaces every property with fresh instances, while callers holding old
    /// references keep the old ones. licenseInstance must not be null, because the
    /// LicenseInfoProvider constructor throws ArgumentNullException for it.
    /// </summary>
    public static void InitializeMelroVik(
      string login,
      Uri apiGateWayUrl,
      Uri identityUrl,
      TzLicenseInstance licenseInstance,
      IList<string> sqlVersions = null)
    {
      // The license provider has to exist first, because the factory takes it along with the login
      // and both URLs.
      LicenseInfoProvider = new LicenseInfoProvider(licenseInstance);
      ObbenixServiceBuilderFactory = new ObbenixServiceBuilderFactory(LicenseInfoProvider, login, apiGateWayUrl, identityUrl);

      FrameworkVersionsProvider = new FrameworkVersionsProvider();
      EnvironmentVersionProvider = new EnvironmentVersionProvider();
      // A null version list becomes an empty one, so the provider is never handed null.
      SqlServerInfoProvider = new SqlServerInfoProvider(sqlVersions ?? new List<string>());
      ObbenixInfoProvider = new ObbenixInfoProvider();

      SystemInfoService = new SystemInfoService(
        ObbenixServiceBuilderFactory,
        LicenseInfoProvider,
        FrameworkVersionsProvider,
        EnvironmentVersionProvider,
        SqlServerInfoProvider,
        ObbenixInfoProvider);

      var obbenixServiceBuilder = ObbenixServiceBuilderFactory.CreateBuilder();

      BankSettingsService = obbenixServiceBuilder.CreateBankSettingsService();
      CompanyInformationService = obbenixServiceBuilder.CreateCompanyInformationService();
      BanksService = obbenixServiceBuilder.CreateBankService();
      HealthCheckService = obbenixServiceBuilder.CreateHealthCheckService();

      // This single update-service instance is shared by the version cache and the update
      // provider.
      var appUpdateService = obbenixServiceBuilder.CreateAppUpdateService();

      var installer = new ArtifactInstaller();
      var versionCache = new VersionCache(ObbenixInfoProvider, appUpdateService);

      // One installed-artifacts provider is shared by UpdateProvider and UpdateService, so both
      // read installed state through the same object.
      var installedArtifactsProvider = new IntstalledArtifactsProvider(ObbenixInfoProvider);
      UpdateProvider = new UpdateProvider(appUpdateService, installedArtifactsProvider, ObbenixInfoProvider);
      
      UpdateService = new UpdateService(installer, installedArtifactsProvider, versionCache);
    }
  }
}
