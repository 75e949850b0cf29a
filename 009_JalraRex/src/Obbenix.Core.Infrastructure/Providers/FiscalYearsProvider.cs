/*
 * Lists the current client's fiscal years with their id and date range. The year with the latest
 * end date comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.FiscalYears;
using Obbenix.Core.Application.Providers.FiscalYears.DTO;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class FiscalYearsProvider : IFiscalYearsProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public FiscalYearsProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<IEnumerable<FiscalYear>> GetAll(CancellationToken cancellationToken)
        {
            // The query is only composed here and runs at ToListAsync. Sorting descending on
            // DateUntil lets a caller take the first element as the most recent year.
            var q = _context.FiscalYears
                .Where(f => f.ClientFID == _clientContext.ClientId)
                .OrderByDescending(f => f.DateUntil)
                .Select(f => new FiscalYear
                {
                    DateFrom = f.DateFrom,
                    DateUntil = f.DateUntil,
                    Id = f.FiscalYearID
                });

            // A client with no fiscal years gets an empty sequence, not null.
            var invoices = await q.ToListAsync(cancellationToken);

            return invoices;
        }
    }
}
