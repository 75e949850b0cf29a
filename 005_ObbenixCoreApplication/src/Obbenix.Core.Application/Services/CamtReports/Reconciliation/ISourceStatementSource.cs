/*
 * Declares parsing the report with the given id into CamtStatement objects, using parsing settings
 * and an ICamtManager passed in as Source.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVILIX.camt;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public interface ISourceStatementSource
    {
        Task<CamtStatement[]> Parse(int reportId, CamtParsingSettings parsingSetttings, ICamtManager Source, CancellationToken cancellationToken);
    }
}
