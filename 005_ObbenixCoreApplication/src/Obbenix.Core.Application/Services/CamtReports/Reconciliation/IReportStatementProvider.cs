/*
 * Declares turning stored CAMT report records into parsed CamtStatement objects using the given
 * parsing settings, returning them asynchronously as a sequence.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface IReportStatementProvider
    {
        Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<CamtReport> reports, CamtParsingSettings parsingSetttings, CancellationToken cancellationToken);
    }
}
