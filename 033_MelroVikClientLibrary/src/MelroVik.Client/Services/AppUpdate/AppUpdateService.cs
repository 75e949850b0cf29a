using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.AppUpdate.Dto;

namespace MelroVik.Client.Services.AppUpdate
{
    public interface IAppUpdateService
    {
        Task<AppVersion> GetLatestVersion(string applicationName, CancellationToken cancellationToken = default);
        Task<Stream> GetArtifact(string applicationName, string version, string artifactName, CancellationToken cancellationToken = default);
    }

    public class AppUpdateService : IAppUpdateService
    {
        private const string METHOD_NAME = "appupdate";
        private readonly IApiClient _restClient;

        public AppUpdateService(IApiClient restClient)
        {
            _restClient = restClient;
        }

        public Task<AppVersion> GetLatestVersion(string applicationName, CancellationToken cancellationToken = default)
        {
            return _restClient.Get<AppVersion>($"{METHOD_NAME}/{Uri.EscapeDataString(applicationName)}/latest", cancellationToken);
        }

        public Task<Stream> GetArtifact(string applicationName, string version, string artifactName, CancellationToken cancellationToken = default)
        {
            return _restClient.GetStream($"{METHOD_NAME}/{Uri.EscapeDataString(applicationName)}/{version}/{Uri.EscapeDataString(artifactName)}", cancellationToken);
        }
    }
}
