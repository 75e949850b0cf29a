/*
 * Declares asynchronous, cancellable storage of files by string id: saving from a stream, opening
 * a stream, checking existence and deleting.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.DocumentService
{
    public interface IFileRepository
    {
        Task SaveFromStreamAsync(String id, Stream stream, CancellationToken cancellationToken);
        Task<Stream> GetFileStreamAsync(String id, CancellationToken cancellationToken);
        Task<bool> CheckFileExistsAsync(String id, CancellationToken cancellationToken);
        Task DeleteFileAsync(String id, CancellationToken cancellationToken);
    }
}
