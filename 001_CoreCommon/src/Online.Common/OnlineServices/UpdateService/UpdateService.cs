using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.AppUpdate;

namespace Obbenix.Core.Common.OnlineServices.UpdateService
{
    /// <summary>
    /// The installed setup of the application; installing runs the downloaded setup.
    /// </summary>
    public class Artifact : IArtifact
    {
        public Artifact(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Version { get; set; }
        public string Name { get; }

        public void Install(string path)
        {
            using (var process = Process.Start(path))
            {
                process?.WaitForExit();
            }
        }
    }

    public class ArtifactInstaller : IArtifactInstaller
    {
        public void Install(IArtifact artifact, string localPath)
        {
            artifact.Install(localPath);
        }
    }

    public class IntstalledArtifactsProvider : IInstalledArtifactProvider
    {
        private readonly IObbenixInfoProvider _obbenixInfoProvider;

        public IntstalledArtifactsProvider(IObbenixInfoProvider obbenixInfoProvider)
        {
            _obbenixInfoProvider = obbenixInfoProvider;
        }

        public string GetInstalledVersion() => _obbenixInfoProvider.Version.ToString();

        public IEnumerable<IArtifact> GetInstalledArtifacts()
        {
            yield return new Artifact(_obbenixInfoProvider.Is64 ? "Setup_x64.exe" : "Setup_x86.exe", GetInstalledVersion());
        }
    }

    /// <summary>
    /// Downloads the artifacts of a version into the setup cache.
    /// </summary>
    public class VersionCache : IVersionCache
    {
        private readonly IObbenixInfoProvider _obbenixInfoProvider;
        private readonly IAppUpdateService _appUpdateService;
        private string _version;

        public VersionCache(IObbenixInfoProvider obbenixInfoProvider, IAppUpdateService appUpdateService)
        {
            _obbenixInfoProvider = obbenixInfoProvider;
            _appUpdateService = appUpdateService;
        }

        public async Task SaveVersion(string version, CancellationToken cancellationToken)
        {
            var appVersion = await _appUpdateService.GetLatestVersion(Const.APPLICATION_NAME, cancellationToken);
            _version = version;
            Directory.CreateDirectory(Path.Combine(_obbenixInfoProvider.SetupCacheRoot, version));
            foreach (var artifactName in appVersion.Artifacts)
            {
                using (var source = await _appUpdateService.GetArtifact(Const.APPLICATION_NAME, version, artifactName, cancellationToken))
                using (var target = File.Create(GetArtifactPath(artifactName)))
                {
                    await source.CopyToAsync(target);
                }
            }
        }

        public string GetArtifactPath(string artifactName) => Path.Combine(_obbenixInfoProvider.SetupCacheRoot, _version ?? string.Empty, artifactName);

        public bool IsExists(string artifactName) => _version != null && File.Exists(GetArtifactPath(artifactName));
    }

    public class UpdateProvider : IUpdateProvider
    {
        private readonly IAppUpdateService _appUpdateService;
        private readonly IInstalledArtifactProvider _installedArtifactProvider;
        private readonly IObbenixInfoProvider _obbenixInfoProvider;

        public UpdateProvider(IAppUpdateService appUpdateService, IInstalledArtifactProvider installedArtifactProvider, IObbenixInfoProvider obbenixInfoProvider)
        {
            _appUpdateService = appUpdateService;
            _installedArtifactProvider = installedArtifactProvider;
            _obbenixInfoProvider = obbenixInfoProvider;
        }

        public async Task<CheckForUpdateResult> GetUpdates(CancellationToken cancellationToken)
        {
            // neuere Version: ihre Artefakte; sonst keine
            var latest = await _appUpdateService.GetLatestVersion(Const.APPLICATION_NAME, cancellationToken);
            bool isNewer = new Version(latest.Version) > _obbenixInfoProvider.Version;
            return new CheckForUpdateResult
            {
                Version = isNewer ? latest.Version : _installedArtifactProvider.GetInstalledVersion(),
                Artifacts = isNewer ? latest.Artifacts.Select(name => (IArtifact)new Artifact(name, latest.Version)).ToList() : new List<IArtifact>(),
            };
        }
    }

    public class UpdateService : IUpdateService
    {
        private readonly IArtifactInstaller _artifactInstaller;
        private readonly IInstalledArtifactProvider _installedArtifactProvider;
        private readonly IVersionCache _versionCache;

        public UpdateService(IArtifactInstaller artifactInstaller, IInstalledArtifactProvider installedArtifactProvider, IVersionCache versionCache)
        {
            _artifactInstaller = artifactInstaller;
            _installedArtifactProvider = installedArtifactProvider;
            _versionCache = versionCache;
        }

        public async Task Update(string version, CancellationToken cancellationToken)
        {
            await _versionCache.SaveVersion(version, cancellationToken);
            foreach (var artifact in _installedArtifactProvider.GetInstalledArtifacts())
            {
                if (_versionCache.IsExists(artifact.Name))
                    _artifactInstaller.Install(artifact, _versionCache.GetArtifactPath(artifact.Name));
            }
        }
    }
}
