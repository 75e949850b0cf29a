/*
 * Creates an ObbenixContext on the accessor's SQL Server connection and enlists it in the
 * accessor's current transaction, so work done through each returned context shares that
 * connection and transaction.
 */
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Data;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Server.DataBase
{
    public class ObbenixContextProvider : IObbenixContextProvider
    {
        private IDbContextAccessor _context;
        public ObbenixContextProvider(IDbContextAccessor context)
        {
            _context = context;
        }
        public ObbenixContext GetContext()
        {
            var builder = new DbContextOptionsBuilder<ObbenixContext>();
            builder.UseSqlServer(_context.Connection);
            var context = new ObbenixContext(builder.Options);
            // Without this the context's saves would run outside the transaction held by the
            // accessor.
            context.Database.UseTransaction(_context.Transaction);
            return context;
        }
    }
}
