/*
 * Stores file contents as whole byte arrays in the context's Files set, keyed by a string id.
 * Saving copies the incoming stream fully into memory, adds a new row and commits it at once.
 * Reading returns a new in-memory stream over the stored bytes. Deleting looks the row up by key,
 * removes it and commits. When a save fails with a database update error, the existence check
 * decides whether to ignore the error or rethrow it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Infrastructure.Model;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class EfFileRepository : IFileRepository
    {
        const int BUFFER_SIZE = 81920; // default buffer size for CopyToAsync()

        readonly ObbenixContext _context;

        public EfFileRepository(ObbenixContext context)
        {
            _context = context;
        }

        public Task<bool> CheckFileExistsAsync(string id, CancellationToken cancellationToken)
        {
            // Runs the count synchronously and wraps the result in a completed task, so the
            // cancellation token plays no part here.
            return Task.FromResult(_context.Files.Where(f => f.Id == id).Count() > 0);
        }

        public async Task DeleteFileAsync(string id, CancellationToken cancellationToken)
        {
            // FindAsync looks up by primary key, so the id must match the key value exactly.
            var file = await _context.Files.FindAsync(new object[] { id }, cancellationToken);

            _context.Files.Remove(file);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<Stream> GetFileStreamAsync(string id, CancellationToken cancellationToken)
        {
            var file = await _context.Files.FindAsync(new object[] { id }, cancellationToken);
            // The caller gets a fresh stream over the stored byte array, positioned at the start.
            return new MemoryStream(file.Content);
        }

        public async Task SaveFromStreamAsync(string id, Stream stream, CancellationToken cancellationToken)
        {
            using (var ms = new MemoryStream())
            {
                // The whole source stream is buffered before the row is created, so memory use
                // grows with file size.
                await stream.CopyToAsync(ms, BUFFER_SIZE, cancellationToken);
                _context.Files.Add(new Data.Model.File { Id = id, Content = ms.ToArray() });
            }

            try
            {
                await _context.SaveChangesAsync(cancellationToken);

            }// this exception may be caused by an existing file record
            catch (DbUpdateException ex)
            {
                // If a row with this id exists, the failed insert counts as already saved and the
                // error is swallowed; otherwise it is thrown again.
                if (!(await CheckFileExistsAsync(id, cancellationToken)))
                    throw ex;
            }
        }
    }
}
