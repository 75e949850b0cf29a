/*
 * Builds a new EF Core context on the accessor's existing connection and enlists it in the
 * accessor's current transaction, so work done through the returned context joins that
 * transaction.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Obbenix.Core.Infrastructure
{
    public class ObbenixContextProvider : IObbenixContextProvider
    {
        private readonly IDbContextAccessor _context;
        private readonly ILoggerFactory _loggerFactory;

        public ObbenixContextProvider(IDbContextAccessor context, ILoggerFactory loggerFactory)
        {
            _context = context;
            _loggerFactory = loggerFactory;
        }
        public ObbenixContext GetContext()
        {
            // Each call creates and returns a new context that nothing else here holds, so the
            // caller owns it and must dispose it.
            var optionsBuilder = new DbContextOptionsBuilder<ObbenixContext>().UseSqlServer(_context.Connection);
            var obbenixContext = new ObbenixContext(optionsBuilder.Options);
            obbenixContext.Database.UseTransaction(_context.Transaction);
            obbenixContext.Database.SetCommandTimeout(TimeSpan.FromSeconds(300));
            return obbenixContext;
        }
    }
}
