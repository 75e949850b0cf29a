/*
 * Declares autoprocessing of CAMT reports, optionally narrowed by an internal transaction Guid and
 * a CAMT transaction id, using a report filter and parsing settings, and returning a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public interface IReportAutoprocessor
    {
        Task<bool> Process(IEnumerable<CamtReport> reports, Guid? transactionId, string camtTransactionId, ReportFilter reportFilter, CamtParsingSettings camtParsingSettings, CancellationToken cancellationToken);
    }
}
