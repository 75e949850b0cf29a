/*
 * Stores file contents as byte arrays in the context's Files table, keyed by a string id. Saving
 * buffers the whole input stream in memory, adds a row and commits it, while reading wraps the
 * stored bytes in a new MemoryStream. A save that fails with a database update error is ignored
 * when a row with that id exists afterwards, so a second writer of the same id ends quietly with a
 * single row.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DataModel = Obbenix.Core.Data.Model;

namespace Obbenix.Core.Server.DocumentService
{
    public class EfFileRepository : IFileRepository
    {
        private const int BUFFER_SIZE = 81920;
        private Data.ObbenixContext _context;

        public EfFileRepository(Data.ObbenixContext context)
        {
            _context = context;
        }

        public Task<bool> CheckFileExistsAsync(string id, CancellationToken cancellationToken)
        {
            // Counts matching rows synchronously and returns an already completed task.
            return Task.FromResult(_context.Files.Where(f => f.Id == id).Count() > 0);
        }

        public async Task DeleteFileAsync(string id, CancellationToken cancellationToken)
        {

            var efFile = await _context.Files.FindAsync(new object[] { id }, cancellationToken);
            _context.Files.Remove(efFile);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken)
        {
            return new MemoryStream((await _context.Files.FindAsync(new object[] { id }, cancellationToken)).Content);
        }

        public async Task SaveFromStreamAsync(string id, Stream stream, CancellationToken cancellationToken)
        {
            using (var ms = new MemoryStream())
            {
                await stream.CopyToAsync(ms, BUFFER_SIZE, cancellationToken);

                // The row is only tracked here and reaches the database at the save below.
                _context.Files.Add(new DataModel.File() { Id = id, Content = ms.ToArray() });
            }
            try
            {
                await _context.SaveChangesAsync(cancellationToken);
            }
            catch (DbUpdateException ex)
            {
                // Re-checks the table: if the id now exists the insert counts as done, otherwise
                // the original failure is rethrown.
                if (await CheckFileExistsAsync(id, cancellationToken) == false)
                {
                    throw ex;
                }
            }
        }
    }
}
