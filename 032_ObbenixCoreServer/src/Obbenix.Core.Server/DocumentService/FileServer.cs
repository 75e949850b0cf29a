/*
 * Saves files under an id derived from their content: the input is buffered, hashed through the
 * injected provider, and passed to the repository only when no entry with that hash exists, so
 * identical content is stored once. Delete and read calls go straight to the repository.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.DocumentService
{
    public class FileServer : IFileServer
    {
        private const int BUFFER_SIZE = 81920;
        private readonly IHashProvider _hashProvider;
        private readonly IFileRepository _repository;
        public FileServer(IHashProvider hashProvider, IFileRepository repository)
        {
            _hashProvider = hashProvider;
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
            using var ms = new MemoryStream();
            await stream.CopyToAsync(ms, BUFFER_SIZE, cancellationToken);
            _hashProvider.AppendBytes(ms.ToArray());
            // The id is the hash of the full content, so two uploads of the same bytes yield the
            // same id.
            var id = _hashProvider.GetHash();
            if(await _repository.CheckFileExistsAsync(id, cancellationToken))
            {
                return id;
            };
            // Rewinds the buffer, which the copy left at its end, so the repository reads the
            // content from the start.
            ms.Position = 0;
            await _repository.SaveFromStreamAsync(id, ms, cancellationToken);
            return id;
        }
    }
}
