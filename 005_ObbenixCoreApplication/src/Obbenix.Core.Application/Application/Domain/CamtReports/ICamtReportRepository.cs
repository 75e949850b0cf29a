/*
 * Declares async storage of CamtReport records: insert, update, delete by id, and lookups by one
 * id, by an id array, by file id, or all at once. Every call takes a cancellation token. Insert
 * and Update each return a CamtReport.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace Obbenix.Core.Server.Domain.CamtReports
{
    public interface ICamtReportRepository
    {
        Task<CamtReport> Insert(CamtReport camtReport, CancellationToken cancellationToken);

        Task<CamtReport> Update(CamtReport camtReport, CancellationToken cancellationToken);

        Task<CamtReport> GetById(int id, CancellationToken cancellationToken);

        Task<IEnumerable<CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken);

        Task<CamtReport> GetByFileId(string fileId, CancellationToken cancellationToken);

        Task<IEnumerable<CamtReport>> GetAll(CancellationToken cancellationToken);

        Task Delete(int id, CancellationToken cancellationToken);

        /// <summary>
        /// Combines a bank account string, an IBAN, a date range, a nullable type and an array of
        /// report ids into one query. Its return type is written with its full namespace.
        /// </summary>
        Task<IEnumerable<Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport>> GetReports(string bankAcconunt, string IBAN, DateTime dateFrom, DateTime dateUntil, int? type,int[] reportIds, CancellationToken cancellationToken);
    }
}
