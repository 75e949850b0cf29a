/*
 * Stores file content under an id made from its own hash, so identical content is saved only once.
 * SaveFromStreamAsync reads the whole input into memory and hashes it. It writes through the
 * repository only when no file with that id exists yet. Reads and deletes go straight to the
 * repository by id.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Services.DocumentService
{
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

        public async Task<string> SaveFromStreamAsync(Stream stream, CancellationToken cancellationToken)
        {
            using (var hashProvider = _hashProviderFactory.GetHashProvider())
            using (var ms = new MemoryStream())
            {
                // The full stream is held in memory because the bytes are used twice: once for
                // hashing and once for saving.
                await stream.CopyToAsync(ms, BUFFER_SIZE, cancellationToken);
                hashProvider.AppendBytes(ms.ToArray());
                var id = hashProvider.GetHash();

                if (await _repository.CheckFileExistsAsync(id, cancellationToken))
                {
                    return id;
                }

                // CopyToAsync left the position at the end; without rewinding, the repository
                // would read an empty stream.
                ms.Position = 0;
                await _repository.SaveFromStreamAsync(id, ms, cancellationToken);
                return id;
            }
        }
    }
}
