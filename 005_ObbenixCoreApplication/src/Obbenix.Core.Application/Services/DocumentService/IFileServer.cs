/*
 * Declares a file store that chooses the id itself: saving a stream returns the new string id,
 * which is later used to read or delete the file.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.DocumentService
{
    public interface IFileServer
    {
        Task<string> SaveFromStreamAsync(Stream stream, CancellationToken cancellationToken);
        Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken);
        Task DeleteFileAsync(string id, CancellationToken cancellationToken);
    }
}
