/*
 * Stores files under an id computed from their content and serves them back by that id.
 * SaveFromStreamAsync copies the stream into memory and hashes the bytes with a provider from
 * IHashProviderFactory. It writes the bytes to IFileRepository only when no file with that id
 * exists yet. Delete and read calls pass straight through to the repository.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.DocumentService
{
    public interface IFileServer
    {
        Task DeleteFileAsync(string id, CancellationToken cancellationToken);

        Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken);

        Task<string> SaveFromStreamAsync(Stream stream, CancellationToken cancellationToken);
    }

    public class FileServer : IFileServer
    {
        private const int BUFFER_SIZE = 81920;

        private readonly IHashProviderFactory _hashProviderFactory;

        private readonly IFileRepository _repository;

        public FileServer(IHashProviderFactory hashProviderFactory, IFileRepository repository)
        {
            _hashProviderFactory = hashProviderFactory;
            _repository = repository;
        }

        public Task DeleteFileAsync(string id, CancellationToken cancellationToken)
        {
            return _repository.DeleteFileAsync(id, cancellationToken);
        }

        public Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken)
        {
            return _repository.GetFileStreamAsync(id, cancellationToken);
        }

        /// <summary>
        /// Returns the content id whether the file was newly written or already present, so saving
        /// identical bytes twice stores them once.
        /// </summary>
        public async Task<string> SaveFromStreamAsync(Stream stream, CancellationToken cancellationToken)
        {
            using (IHashProvider hashProvider = _hashProviderFactory.GetHashProvider())
            {
                using (MemoryStream streamCopy = new MemoryStream())
                {
                    // The input is copied into memory because the bytes are read twice: once for
                    // hashing and once for writing.
                    await stream.CopyToAsync(streamCopy, BUFFER_SIZE, cancellationToken);
                    hashProvider.AppendBytes(streamCopy.ToArray());

                    string id = hashProvider.GetHash();
                    if (await _repository.CheckFileExistsAsync(id, cancellationToken))
                        return id;

                    // CopyToAsync left the position at the end; rewinding lets the repository read
                    // the bytes from the start.
                    streamCopy.Position = 0;
                    await _repository.SaveFromStreamAsync(id, streamCopy, cancellationToken);

                    return id;
                }
            }
        }
    }
}
