using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace MelroVik.Client.Services
{
    public interface IApiClient
    {
        Task<T> Get<T>(string path, CancellationToken cancellationToken = default);
        Task<Stream> GetStream(string path, CancellationToken cancellationToken = default);
        Task Post<T>(string path, T content, CancellationToken cancellationToken = default);
    }
}
