/*
 * Declares an async fetch of DocumentManager values from a settings string for the range from
 * dateFrom to dateUntil.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVILIX;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    public interface IReportRetreiver
    {
        Task<IEnumerable<DocumentManager>> GetReports( string settings , DateTime dateFrom , DateTime dateUntil, CancellationToken cancellationToken);
    }
}
