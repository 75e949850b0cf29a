/*
 * Contracts for updating the application. An update provider reports available updates, and a
 * downloader checks whether an artifact exists and opens a stream to download it. A version cache
 * saves versions and answers whether an artifact is cached and where it is. An installer puts an
 * artifact at a local path, and a separate provider lists the installed artifacts and version.
 * Checking, downloading and saving are asynchronous and can be cancelled, while installing and
 * cache lookups are synchronous.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Common.OnlineServices.UpdateService
{
    public interface IArtifact
    {
        string Version { get; set; }
        string Name { get; }
        void Install(string path);
    }

    public interface IArtifactDownloader
    {
        Task<bool> Exists(IArtifact artifact, CancellationToken cancellationToken);
        Task<Stream> GetDownloadStream(IArtifact artifact, CancellationToken cancellationToken);
    }

    public interface IArtifactInstaller
    {
        void Install(IArtifact artifact, string localPath);
    }

    public interface IInstalledArtifactProvider
    {
        string GetInstalledVersion();
        IEnumerable<IArtifact> GetInstalledArtifacts();
    }

    public interface IUpdateProvider
    {
        Task<CheckForUpdateResult> GetUpdates(CancellationToken cancellationToken);
    }

    public interface IUpdateService
    {
        Task Update(string version, CancellationToken cancellationToken);
    }

    public interface IVersionCache
    {
        Task SaveVersion(string version, CancellationToken cancellationToken);
        string GetArtifactPath(string artifactName);
        bool IsExists(string artifactName);
    }
}
