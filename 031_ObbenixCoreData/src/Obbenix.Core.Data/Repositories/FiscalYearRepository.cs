/*
 * Reads the current client's fiscal years as domain DTOs, ordered so the year with the latest end
 * date comes first.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.Domain.FiscalYears;
using Obbenix.Core.Server.Domain.FiscalYears.DTO;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public class FiscalYearRepository : IFiscalYearRepository
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public FiscalYearRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<IEnumerable<Server.Domain.FiscalYears.DTO.FiscalYear>> GetAll(CancellationToken cancellationToken)
        {
            // The Select runs inside the database query, so only the two dates and the id are
            // loaded and no entities are tracked; rows are matched on ClientFID against the client
            // context's id.
            return await _context.FiscalYears
                .Where(f => f.ClientFID == _clientContext.ClientId)
                .OrderByDescending(f => f.DateUntil)
                .Select(f => new Server.Domain.FiscalYears.DTO.FiscalYear
                {
                    DateFrom = f.DateFrom,
                    DateUntil = f.DateUntil,
                    Id = f.FiscalYearID
                })
                .ToListAsync(cancellationToken);
        }
    }
}
