/*
 * Declares persistence for CAMT report records keyed by an integer id: insert, update, fetch one
 * or many, list all, delete, and two lookups that match reports by account identifiers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Repositories
{
    public interface ICamtReportRepository
    {
        Task<CamtReport> Insert(CamtReport camtReport, CancellationToken cancellationToken);
        Task<CamtReport> Update(CamtReport camtReport, CancellationToken cancellationToken);
        Task<CamtReport> GetById(int id, CancellationToken cancellationToken);
        Task<IEnumerable<CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken);
        /// <summary>
        /// Finds one report by its file id together with the bank account number, IBAN and
        /// alternative IBAN.
        /// </summary>
        Task<CamtReport> GetByFileIdAndAccountNumbers(string fileId, string bankAccountNumber, string Iban, string AltIban, CancellationToken cancellationToken);
        Task<IEnumerable<CamtReport>> GetAll(CancellationToken cancellationToken);
        Task Delete(int id, CancellationToken cancellationToken);
        /// <summary>
        /// Filters reports by account identifiers and a date range; type is nullable and the report
        /// ids are passed as an array.
        /// </summary>
        Task<IEnumerable<CamtReport>> GetReports(string bankAcconunt, string IBAN, string altIban, DateTime dateFrom, DateTime dateUntil, int? type, int[] reportIds, CancellationToken cancellationToken);
    }
}
