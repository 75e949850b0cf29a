/*
 * Keeps whole files as byte arrays in the Files table, keyed by a string id, and returns them as
 * in-memory streams. Saving buffers the entire input stream in memory before the write, and a
 * failed save counts as success if a row with that id turns out to exist.
 */
using Microsoft.EntityFrameworkCore;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.DocumentService;

namespace Obbenix.Core.Data.Repositories
{
    public class EfFileRepository : IFileRepository
    {
        /// <summary>
        /// Chunk size, in bytes, used when copying the incoming stream into the memory buffer.
        /// </summary>
        const int BUFFER_SIZE = 81920;

        private ObbenixContext _context;

        public EfFileRepository(ObbenixContext context)
        {
            _context = context;
        }

        public Task<bool> CheckFileExistsAsync(string id, CancellationToken cancellationToken)
        {
            // Counts matching rows synchronously and wraps the answer in an already-completed
            // task.
            return Task.FromResult(_context.Files.Where(f => f.Id == id).Count() > 0);
        }

        public async Task DeleteFileAsync(string id, CancellationToken cancellationToken)
        {
            Model.File file = await _context.Files.FindAsync(new object[] { id }, cancellationToken);
            _context.Files.Remove(file);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken)
        {
            Model.File file = await _context.Files.FindAsync(new object[] { id }, cancellationToken);
            // The stream reads over the stored byte array, so the whole file is already in memory
            // when it is returned.
            return new MemoryStream(file.Content);
        }

        public async Task SaveFromStreamAsync(string id, Stream stream, CancellationToken cancellationToken)
        {
            using (var ms = new MemoryStream())
            {
                await stream.CopyToAsync(ms, BUFFER_SIZE, cancellationToken);
                var file = new Model.File
                {
                    Id = id,
                    Content = ms.ToArray()
                };

                _context.Files.Add(file);
            }

            try
            {
                await _context.SaveChangesAsync(cancellationToken);
            }
            catch (DbUpdateException ex)
            {
                // A failure while a row with this id exists is treated as a duplicate save and
                // swallowed; any other failure is rethrown.
                bool exists = await CheckFileExistsAsync(id, cancellationToken);
                if (!exists) { throw ex; }
            }
        }
    }
}
