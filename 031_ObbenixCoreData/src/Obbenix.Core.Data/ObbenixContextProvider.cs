/*
 * Creates a new ObbenixContext on the connection and transaction of an existing context accessor,
 * so that work through the new context joins that open transaction instead of starting its own.
 */
namespace Obbenix.Core.Data
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Logging;

    public class ObbenixContextProvider : IObbenixContextProvider
    {
        private readonly IDbContextAccessor _context;

        private readonly ILoggerFactory _loggerFactory;

        public ObbenixContextProvider(IDbContextAccessor context, ILoggerFactory loggerFactory)
        {
            this._context = context;
            this._loggerFactory = loggerFactory;
        }

        /// <summary>
        /// Each call builds fresh options and a new context, which the caller then owns and must
        /// dispose.
        /// </summary>
        public ObbenixContext GetContext()
        {
            var builder = new DbContextOptionsBuilder<ObbenixContext>();

            builder.UseSqlServer(this._context.Connection);

            var context = new ObbenixContext(builder.Options);

            // Attaching the accessor's transaction only works because the context uses the same
            // connection, passed above.
            context.Database.UseTransaction(this._context.Transaction);

            return context;
        }

    }
}
