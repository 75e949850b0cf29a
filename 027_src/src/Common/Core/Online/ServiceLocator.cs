/*
 * Holds process-wide static references to the online service clients and providers, filled by one
 * call to InitializeMelroVik, after which callers read the public properties directly. The method
 * first builds the license and environment providers and passes them into the service builder
 * factory and the system info service. It then asks one builder for the bank, company, currency
 * and health-check clients, and assembles the update services around a shared installed-artifacts
 * provider. Before the first call the service properties are null while TelemetryClient already
 * holds a NullTelemetryClient, and Initialized only turns true once every assignment has run.
 */
using System.Collections.Generic;
using System;
using Obbenix.Core.Common.OnlineServices;
using Obbenix.Core.Common.OnlineServices.SystemInfo;
using Obbenix.Core.Common.OnlineServices.UpdateService;
using MelroVik.Client.Services.AppUpdate;
using MelroVik.Client.Services.AppUpdate.Dto;
using MelroVik.Client.Services.CompanyAddress;
using MelroVik.Client.Services.CustomerLicense.DTO;
using MelroVik.Client.Services.HealthCheck;
using MelroVik.Client.Services.Masterdata;
using MelroVik.ClientLibrary.Services.Masterdata;
using IxtaVik;
using IxtaVik.Telemetry;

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
        public static ICurrenciesService CurrenciesService { get; private set; }
        public static IHealthCheckService HealthCheckService { get; private set; }

        internal static IObbenixServiceBuilderFactory ObbenixServiceBuilderFactory { get; private set; }
        internal static ILicenseInfoProvider LicenseInfoProvider { get; private set; }
        internal static IFrameworkVersionsProvider FrameworkVersionsProvider { get; private set; }
        internal static IEnvironmentVersionProvider EnvironmentVersionProvider { get; private set; }
        internal static ISqlServerInfoProvider SqlServerInfoProvider { get; private set; }
        internal static IObbenixInfoProvider ObbenixInfoProvider { get; private set; }
        internal static ISessionInfoProvider SessionInfoProvider { get; private set; }
        /// <summary>
        /// Reset to false at the start of every initialization and set true only after all
        /// properties are assigned; if a constructor throws partway it stays false while some
        /// properties already hold new instances.
        /// </summary>
        public static bool Initialized { get; private set; } = false;
        /// <summary>
        /// Starts as a NullTelemetryClient so telemetry calls made before or without initialization
        /// have an object to call instead of null.
        /// </summary>
        public static IObbenixTelemetryClient TelemetryClient { get; private set; } = new NullTelemetryClient();

        /// <summary>
        /// Initializes the OBBENIX services.
        /// </summary>
        public static void InitializeMelroVik(string userName,
            Uri apiGateWayUrl,
            Uri identityUrl,
            TzLicenseInstance licenseInstance,
            IList<string> sqlVersions = null)
        {
            Initialized = false;
            // Created first because both the builder factory and the system info service take it
            // as a constructor argument.
            LicenseInfoProvider = new LicenseInfoProvider(licenseInstance);
            ObbenixServiceBuilderFactory = new ObbenixServiceBuilderFactory(LicenseInfoProvider, apiGateWayUrl, identityUrl);
            FrameworkVersionsProvider = new FrameworkVersionsProvider();
            EnvironmentVersionProvider = new EnvironmentVersionProvider();
            // A null sqlVersions argument becomes an empty list, so the provider always receives a
            // list.
            SqlServerInfoProvider = new SqlServerInfoProvider(sqlVersions ?? new List<string>());
            ObbenixInfoProvider = new ObbenixInfoProvider();
            SystemInfoService = new SystemInfoService(ObbenixServiceBuilderFactory, LicenseInfoProvider, FrameworkVersionsProvider,
                                EnvironmentVersionProvider, SqlServerInfoProvider, ObbenixInfoProvider);

            // One builder from the factory creates every service client below as well as the app
            // update service.
            var obbenixServiceBuilder = ObbenixServiceBuilderFactory.CreateBuilder();
            BankSettingsService = obbenixServiceBuilder.CreateBankSettingsService();
            CompanyInformationService = obbenixServiceBuilder.CreateCompanyInformationService();
            BanksService = obbenixServiceBuilder.CreateBankService();
            CurrenciesService = obbenixServiceBuilder.CreateCurrenciesService();
            HealthCheckService = obbenixServiceBuilder.CreateHealthCheckService();

            // Kept local rather than exposed; it only feeds the version cache and UpdateProvider.
            var appUpdateService = obbenixServiceBuilder.CreateAppUpdateService();
            var artifactInstaller = new ArtifactInstaller();
            var versionCache = new VersionCache(ObbenixInfoProvider, appUpdateService);
            // This single instance is shared by UpdateProvider and UpdateService.
            var installedArtifactsProvider = new IntstalledArtifactsProvider(ObbenixInfoProvider);
            UpdateProvider = new UpdateProvider(appUpdateService, installedArtifactsProvider, ObbenixInfoProvider);
            UpdateService = new UpdateService(artifactInstaller, installedArtifactsProvider, versionCache);
            // Must exist before the telemetry client below, which receives it together with
            // SystemInfoService.
            SessionInfoProvider = new DradeRia.Core.Online.SessionInfoProvider(userName, LicenseInfoProvider);
            // Application Insights nur mit einer Verbindung aus den Einstellungen, sonst bleibt der NullTelemetryClient
            var telemetryConnectionString = System.Configuration.ConfigurationManager.AppSettings["TelemetryConnectionString"];
            // A missing key and an empty value both give a new NullTelemetryClient, replacing
            // whatever client an earlier call had set.
            TelemetryClient = string.IsNullOrEmpty(telemetryConnectionString) ? new NullTelemetryClient() : new IxtaVik.Telemetry.ApplicationInsightsTelemetryClient(telemetryConnectionString, SystemInfoService, SessionInfoProvider);
            Initialized = true;
        }
    }
}
