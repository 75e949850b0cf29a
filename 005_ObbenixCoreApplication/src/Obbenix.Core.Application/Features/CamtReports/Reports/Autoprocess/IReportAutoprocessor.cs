/*
 * Declares asynchronous, cancellable processing of a batch of CamtReport DTOs and returns a bool.
 * The call takes a nullable Guid transaction id and a CAMT transaction id string.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess
{
    public interface IReportAutoprocessor
    {
        Task<bool> Process(IEnumerable<CamtReport> reports, Guid? transactionId, string camtTransactionId, CancellationToken cancellationToken);
    }
}
