/*
 * Queries the current client's CAMT reports whose date range overlaps a requested period,
 * optionally narrowed by account number or IBAN and by type. The client id comes from the injected
 * client context, and results are materialised before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Data;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public class ReportFilter : IReportFilter
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public ReportFilter(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<IEnumerable<CamtReport>> GetReports(string bankAcconunt, string IBAN, DateTime dateFrom, DateTime dateUntil, int? type, CancellationToken cancellationToken)
        {
            // Scoped to the caller's client, then kept when ranges overlap inclusively. For
            // example, a request for 5–10 matches a report for 1–20 because dateFrom lies inside
            // it, and a report for 7–8 because its start lies inside the request.
            var query = _context.CamtReports
                .Where(r => r.ClientId == _clientContext.ClientId)
                .Where(r =>
                    dateFrom >= r.DateFrom && dateFrom <= r.DateUntil ||
                    dateUntil >= r.DateFrom && dateUntil <= r.DateUntil ||

                    r.DateFrom >= dateFrom && r.DateFrom <= dateUntil ||
                    r.DateUntil >= dateFrom && r.DateUntil <= dateUntil);

            var hasBankAccount = !string.IsNullOrWhiteSpace(bankAcconunt);
            var hasIban = !string.IsNullOrWhiteSpace(IBAN);
            // When both an account number and an IBAN are given, a report matching either one is
            // kept.
            if (hasBankAccount || hasIban) query = query.Where(r => (hasBankAccount && r.BankAccountNumber == bankAcconunt) || (hasIban && r.IBAN == IBAN));

            // The type filter applies only when a type is supplied.
            if (type.HasValue) query = query.Where(r => r.Type == type);

            return await query.ToListAsync(cancellationToken);
        }
    }
}
