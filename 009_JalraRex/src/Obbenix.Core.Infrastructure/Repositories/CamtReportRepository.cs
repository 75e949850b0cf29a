/*
 * Reads and writes CAMT report rows through an Entity Framework Core context and returns them as
 * domain CamtReport objects built by the same nine-argument constructor projection. Every query
 * and update filters on the client id from the client context accessor, and Insert stamps that id
 * on new rows, so callers never pass a client themselves. Each write saves immediately, and
 * GetReports builds its query step by step, using FilterByAccountNum for the account criteria.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using Obbenix.Core.Infrastructure.Model;
using CamtReport = Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport;

namespace Obbenix.Core.Infrastructure.Providers
{
    /// <summary>
    /// Repository for accessing stored <see cref="CamtReport"/>s.
    /// </summary>
    public class CamtReportRepository : ICamtReportRepository
    {
        /// <summary>
        /// Shared by every method, and each write is saved at once, so changes never wait for a
        /// later call.
        /// </summary>
        readonly ObbenixContext _context;
        /// <summary>
        /// ClientId is read each time a query runs, not stored at construction.
        /// </summary>
        readonly IClientContextAccessor _clientContext;

        public CamtReportRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// SingleAsync throws when no row has this id for the current client, so deleting a missing
        /// report, or another client's report, fails rather than doing nothing.
        /// </summary>
        public async Task Delete(int id, CancellationToken cancellationToken)
        {
            var dbReport = await _context.CamtReports.SingleAsync(r => r.CamtReportId == id && r.ClientId == _clientContext.ClientId, cancellationToken);
            _context.CamtReports.Remove(dbReport);
            await _context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Returns null when no row matches this id for the current client.
        /// </summary>
        public async Task<CamtReport> GetById(int id, CancellationToken cancellationToken)
        {
            return await _context.CamtReports
                .Where(r => r.CamtReportId == id && r.ClientId == _clientContext.ClientId)
                .Select(r => new CamtReport(r.CamtReportId, r.DateFrom, r.DateUntil, r.BankAccountNumber, r.IBAN, r.AltIban, r.Type, r.Processed,r.FileId))
                .SingleOrDefaultAsync(cancellationToken);
        }

        public async Task<IEnumerable<CamtReport>> GetAll(
            CancellationToken cancellationToken)
        {
            return await _context.CamtReports
                .Where(r=> r.ClientId == _clientContext.ClientId)
                .Select(r => new CamtReport(r.CamtReportId, r.DateFrom, r.DateUntil, r.BankAccountNumber, r.IBAN, r.AltIban, r.Type, r.Processed,r.FileId))
                .ToListAsync(cancellationToken);
        }
        /// <summary>
        /// Get the <see cref="CamtReport"/> with the given file id and account numbers from the local repository.
        /// </summary>
        /// <param name="fileId">The file id of the <see cref="CamtReport"/> to be retrieved.</param>
        /// <param name="bankAccountNumber">BankAccount of the report.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to abort the requested operation.</param>
        /// <returns>The requested report.</returns>
        public Task<CamtReport> GetByFileIdAndAccountNumbers(string fileId, string bankAccountNumber,string Iban, string altIban, CancellationToken cancellationToken)
        {
            // A null or empty account argument acts as a wildcard: with bankAccountNumber "" and
            // Iban "X", any report of this file whose IBAN is "X" matches. SingleOrDefaultAsync
            // throws if wildcards let more than one row match and returns null if none do.
            return _context.CamtReports
                .Where(r => r.FileId == fileId && r.ClientId == _clientContext.ClientId
                                               && (string.IsNullOrEmpty(bankAccountNumber) || r.BankAccountNumber == bankAccountNumber)
                                               && (string.IsNullOrEmpty(Iban) || r.IBAN== Iban)
                                               && (string.IsNullOrEmpty(altIban) || r.AltIban== altIban))
                .Select(r => new CamtReport(r.CamtReportId, r.DateFrom, r.DateUntil, r.BankAccountNumber, r.IBAN, r.AltIban, r.Type, r.Processed, r.FileId))
                .SingleOrDefaultAsync(cancellationToken);
        }

        public async Task<CamtReport> Insert(CamtReport camtReport, CancellationToken cancellationToken)
        {
            // The client always comes from the accessor, because the domain object passed in
            // carries no client.
            var clientId = _clientContext.ClientId;

            var report = new Model.CamtReport
            {
                CamtReportId = camtReport.Id,
                DateFrom = camtReport.DateFrom,
                DateUntil = camtReport.DateUntil,
                BankAccountNumber = camtReport.BankAccountNumber,
                IBAN = camtReport.IBAN,
                AltIban = camtReport.AltIban,
                FileId = camtReport.FileId,
                Processed = camtReport.Processed,
                Type = camtReport.Type,
                ClientId = clientId,
            };

            // The entity is built from the caller's object, including its Id, and is tracked as
            // added so that the following SaveChangesAsync inserts it.
            await _context.CamtReports.AddAsync(report, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            // The id is read from the entity after saving, so the result reflects any key value
            // set during the save.
            return new CamtReport(report.CamtReportId, report.DateFrom, report.DateUntil, report.BankAccountNumber, report.IBAN,report.AltIban, report.Type, report.Processed,report.FileId);
        }

        /// <summary>
        /// Ids that do not exist or belong to another client are dropped without error, and an
        /// empty array yields an empty list.
        /// </summary>
        public async Task<IEnumerable<CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken)
        {
            return await _context.CamtReports
                .Where(r => r.ClientId == _clientContext.ClientId && id.Contains(r.CamtReportId))
                .Select(r => new CamtReport(r.CamtReportId, r.DateFrom, r.DateUntil, r.BankAccountNumber, r.IBAN, r.AltIban, r.Type, r.Processed, r.FileId))
                .ToListAsync(cancellationToken);
        }

        public async Task<CamtReport> Update(CamtReport camtReport, CancellationToken cancellationToken)
        {
            // Throws when the report is missing for this client, and Id and ClientId are never
            // changed.
            var dbReport = await _context.CamtReports.SingleAsync(r => r.CamtReportId == camtReport.Id && r.ClientId == _clientContext.ClientId, cancellationToken);

            dbReport.DateFrom = camtReport.DateFrom;
            dbReport.DateUntil = camtReport.DateUntil;
            dbReport.BankAccountNumber = camtReport.BankAccountNumber;
            dbReport.IBAN = camtReport.IBAN;
            dbReport.AltIban = camtReport.AltIban;
            dbReport.FileId = camtReport.FileId;
            dbReport.Processed = camtReport.Processed;
            dbReport.Type = camtReport.Type;

            // Update marks the already tracked entity as Modified, so every column is written, not
            // only the changed ones.
            _context.Update(dbReport);
            await _context.SaveChangesAsync(cancellationToken);

            return new CamtReport(dbReport.CamtReportId, dbReport.DateFrom, dbReport.DateUntil, dbReport.BankAccountNumber, dbReport.IBAN, dbReport.AltIban, dbReport.Type, dbReport.Processed, dbReport.FileId);
        }

        public async Task<IEnumerable<CamtReport>> GetReports(string bankAcconunt, string IBAN, string altIban, DateTime dateFrom, DateTime dateUntil, int? type, int[] reportIds, CancellationToken cancellationToken)
        {
            var query = _context.CamtReports.Where(r => r.ClientId == _clientContext.ClientId);

            // filtering IDs is an exception, this parameter will be used only if this filter is not empty
            if (reportIds != null && reportIds.Length > 0)
            {
                // When ids are given, the date, account and type filters are all skipped, and only
                // the client filter still applies.
                query = query.Where(r => reportIds.Contains(r.CamtReportId));
            }
            else
            {
                // The four clauses together match any report whose range overlaps the requested
                // one, with inclusive bounds. With a report from 1 to 10 and a request from 5 to
                // 20, dateFrom 5 lies inside 1..10, so it matches. A report from 1 to 4 matches
                // none of the clauses.
                query = query.Where(r => r.ClientId == _clientContext.ClientId &&
                                         (
                                             (   dateFrom >= r.DateFrom && dateFrom <= r.DateUntil
                                                 || dateUntil >= r.DateFrom && dateUntil <= r.DateUntil
                                                 || r.DateFrom >= dateFrom && r.DateFrom <= dateUntil
                                                 || r.DateUntil >= dateFrom && r.DateUntil <= dateUntil
                                             ))
                                );

                query = FilterByAccountNum(query, bankAcconunt, IBAN, altIban);

                // A null type means reports of every type are returned.
                if (type != null)
                {
                    query = query.Where(r => r.Type == type);
                }
            }

            return await query
                .Select(r => new CamtReport(r.CamtReportId, r.DateFrom, r.DateUntil, r.BankAccountNumber, r.IBAN, r.AltIban, r.Type, r.Processed, r.FileId))
                .ToListAsync(cancellationToken);
        }

        private IQueryable<Model.CamtReport> FilterByAccountNum(IQueryable<Model.CamtReport> query, string bankAccountNum, string IBAN, string altIban)
        {
            // If all three values are null or whitespace, the query is returned unfiltered.
            // Otherwise a row matches when any supplied value equals its column, so the criteria
            // are joined with OR, not AND. For example, bankAccountNum "123" with no IBANs keeps
            // only rows whose BankAccountNumber is "123".
            if (!string.IsNullOrWhiteSpace(bankAccountNum) || !string.IsNullOrWhiteSpace(IBAN) || !string.IsNullOrWhiteSpace(altIban))
            {
                // Without an altIban, the AltIban column is left out of the test, so only the bank
                // account number and IBAN can match.
                if (string.IsNullOrWhiteSpace(altIban))
                {
                    query = query.Where(r =>
                        ((!string.IsNullOrEmpty(bankAccountNum) && r.BankAccountNumber == bankAccountNum) || (!string.IsNullOrEmpty(IBAN) && r.IBAN == IBAN)));
                }
                else
                {
                    // An altIban adds a third alternative, so its match alone is enough to keep a
                    // row.
                    query = query.Where(r =>
                        ((!string.IsNullOrEmpty(bankAccountNum) && r.BankAccountNumber == bankAccountNum) || (!string.IsNullOrEmpty(IBAN) && r.IBAN == IBAN) || (!string.IsNullOrEmpty(altIban) && r.AltIban == altIban)));
                }
            }

            return query;
        }
    }
}
