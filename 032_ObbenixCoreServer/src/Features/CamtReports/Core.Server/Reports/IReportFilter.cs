/*
 * Asynchronously selects CamtReport records that match a bank account, an IBAN, a from/until date
 * range and an optional numeric type, with cancellation support.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public interface IReportFilter
    {
        Task<IEnumerable<CamtReport>> GetReports(string bankAcconunt, string IBAN, DateTime dateFrom, DateTime dateUntil, int? type, CancellationToken cancellationToken);
    }
}
