/*
 * Reads VAT rates from the context's Vats set, either the one rate valid on a given date or every
 * rate stored for a code. Both queries run asynchronously and honour the caller's cancellation
 * token.
 */
namespace Obbenix.Core.Infrastructure.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Microsoft.EntityFrameworkCore;
    using A = Domain.Shared.ValueObjects;
    using DTO = Application.Providers.Vats.DTO;
    using M = Model;

    public class VatsProvider :
        Application.Providers.Vats.IVatsProvider
    {
        private readonly ObbenixContext _context;
        private readonly Application.IClientContextAccessor _clientContext;

        public VatsProvider(ObbenixContext context, Application.IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// Both date bounds are inclusive, so a row whose toDate equals the date still matches.
        /// Returns null when no row covers the date, and throws if overlapping periods match twice.
        /// The result carries the requested code and date, not the row's period.
        /// </summary>
        public async System.Threading.Tasks.Task<DTO.Vat> GetByCode(
            string code,
            DateTime date,
            System.Threading.CancellationToken cancellationToken) =>
                (await _context.Vats.Where(v => v.code == code && v.fromDate <= date && v.toDate >= date)
                    .Select(v => new DTO.Vat(code, v.percentage, date))
                    .SingleOrDefaultAsync(cancellationToken).ConfigureAwait(false));

        /// <summary>
        /// Projects each row to a value object with its period, then copies each again in memory.
        /// Returns an empty list for an unknown code.
        /// </summary>
        public async System.Threading.Tasks.Task<IList<A.Vat>> GetAllVatRatesByCode(string code, System.Threading.CancellationToken cancellationToken)
        {
            return (await _context.Vats.Where(v => v.code == code)
                .Select(v => new A.Vat(new A.Code(v.code), v.percentage, new A.Period(v.fromDate, v.toDate)))
                .ToListAsync(cancellationToken).ConfigureAwait(false)).Select(v => new A.Vat(v.Code!, v.Percentage, v.Period)).ToList<A.Vat>();
        }
    }
}
