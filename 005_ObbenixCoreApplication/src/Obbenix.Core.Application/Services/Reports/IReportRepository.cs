/*
 * Declares the storage behind reports keyed by Guid, with report files held as byte arrays;
 * CanSave is synchronous and tells whether a given report may be saved here.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Services.Reports.DTO;

namespace Obbenix.Core.Application.Services.Reports
{
    public interface IReportRepository
    {
        bool CanSave(Report report);

        Task<IList<Report>> GetAll(CancellationToken cancellationToken);

        Task Save(Report report, CancellationToken cancellationToken);

        Task<Report> Get(Guid id, CancellationToken cancellationToken);

        Task Delete(Guid id, CancellationToken cancellationToken);

        Task SaveReportFile(Guid reportId, byte[] bytes, CancellationToken cancellationToken);

        Task<byte[]> GetReportFile(Guid reportId, CancellationToken cancellationToken);
    }
}
