/*
 * Stores and reads CAMT report records through an Entity Framework Core context, scoping every
 * read, update and delete to the client id from the injected client context accessor, while
 * inserts stamp that id on the new row. Read methods project rows straight into the DTO inside the
 * query, so only the nine mapped columns are fetched and no entities are tracked. Insert and
 * Update map the DTO onto a Data.Model entity, save, and build a fresh DTO from that entity.
 * GetReports composes its query step by step and hands the account-number part to a private
 * helper.
 */
using Obbenix.Core.Application;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Infrastructure.Model;
using DTO = Obbenix.Core.Server.Domain.CamtReports.DTO;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Infrastructure.Providers
{
    /// <summary>
    /// Repository for CAMT reports. Each instance is bound to one context and one client accessor,
    /// and reads the client id again on every query.
    /// </summary>
    public class CamtReportRepository: ICamtReportRepository
    {
        /// <summary>
        /// Shared by all methods. Insert, Update and Delete each call SaveChangesAsync on it
        /// immediately, so no change waits for a later save.
        /// </summary>
        private readonly ObbenixContext _context;
        /// <summary>
        /// Supplies the ClientId that every query filters on and that Insert writes onto new rows.
        /// </summary>
        private readonly IClientContextAccessor _clientContext;

        public CamtReportRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// Loads the tracked entity first so that Remove has something to delete. SingleAsync
        /// throws if the id is missing or belongs to another client, so such a delete fails rather
        /// than doing nothing.
        /// </summary>
        public async Task Delete(int id, CancellationToken cancellationToken)
        {
            var f = await _context
                        .CamtReports
                        .SingleAsync(r => r.CamtReportId == id
                                       && r.ClientId == _clientContext.ClientId, cancellationToken);

            _context.CamtReports.Remove(f);
            await _context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Returns null when no row has this id for the current client. SingleOrDefaultAsync throws
        /// if more than one row matches.
        /// </summary>
        public async Task<DTO.CamtReport> GetById(int id, CancellationToken cancellationToken)
        {
            var f = await _context
                        .CamtReports
                        .Where(r => r.CamtReportId == id
                                 && r.ClientId == _clientContext.ClientId)
                        .Select(r => new DTO.CamtReport(r.CamtReportId,
                                             r.DateFrom,
                                             r.DateUntil,
                                             r.BankAccountNumber,
                                             r.IBAN,
                                             r.AltIban,
                                             r.Type,
                                             r.Processed,
                                             r.FileId))
                        .SingleOrDefaultAsync(cancellationToken);
            return f;
        }

        /// <summary>
        /// Returns every report of the current client, or an empty list if it has none.
        /// </summary>
        public async Task<IEnumerable<DTO.CamtReport>> GetAll(CancellationToken cancellationToken)
        {
            var f = await _context
                        .CamtReports
                        .Where(r => r.ClientId == _clientContext.ClientId)
                        .Select(r => new DTO.CamtReport(r.CamtReportId,
                                             r.DateFrom,
                                             r.DateUntil,
                                             r.BankAccountNumber,
                                             r.IBAN,
                                             r.AltIban,
                                             r.Type,
                                             r.Processed,
                                             r.FileId))
                        .ToListAsync(cancellationToken);
            return f;
        }

        /// <summary>
        /// Returns the query task directly instead of awaiting it. A null or empty account, IBAN or
        /// alternative IBAN argument drops that condition. For example, with fileId "F1", a null
        /// account number and IBAN "X", any row of this client with FileId F1 and IBAN X matches,
        /// whatever its account number. More than one match makes the task fail.
        /// </summary>
        public Task<DTO.CamtReport> GetByFileIdAndAccountNumbers(string fileId, string bankAccountNumber, string Iban, string altIban, CancellationToken cancellationToken)
        {
            var f = _context
                        .CamtReports
                        .Where(r => r.FileId == fileId 
                                 && r.ClientId == _clientContext.ClientId
                                 && (string.IsNullOrEmpty(bankAccountNumber) || r.BankAccountNumber == bankAccountNumber) 
                                 && (string.IsNullOrEmpty(Iban) || r.IBAN == Iban)
                                 && (string.IsNullOrEmpty(altIban) || r.AltIban == altIban))
                        .Select(r => new DTO.CamtReport(r.CamtReportId,
                                                            r.DateFrom,
                                                            r.DateUntil,
                                                            r.BankAccountNumber,
                                                            r.IBAN,
                                                            r.AltIban,
                                                            r.Type,
                                                            r.Processed,
                                                            r.FileId))
                        .SingleOrDefaultAsync(cancellationToken);
            return f;
        }

        public async Task<DTO.CamtReport> Insert(DTO.CamtReport camtReport, CancellationToken cancellationToken)
        {
            // The key is copied from the DTO, but ClientId always comes from the client context,
            // never from the caller.
            var report = new Data.Model.CamtReport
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
                ClientId = _clientContext.ClientId
            };
            await _context.CamtReports.AddAsync(report, cancellationToken);
            // The DTO is rebuilt from the entity after saving, so it carries any key value that
            // Entity Framework set on the entity during the save.
            await _context.SaveChangesAsync(cancellationToken);
            return new DTO.CamtReport(report.CamtReportId,
                                          report.DateFrom,
                                          report.DateUntil,
                                          report.BankAccountNumber,
                                          report.IBAN,
                                          report.AltIban,
                                          report.Type,
                                          report.Processed,
                                          report.FileId);
        }

        /// <summary>
        /// Contains on the array becomes a set test on CamtReportId. Ids that do not exist or
        /// belong to another client are silently left out, and an empty array yields an empty list.
        /// </summary>
        public async Task<IEnumerable<DTO.CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken)
        {
            var f = await _context
                        .CamtReports
                        .Where(r => r.ClientId == _clientContext.ClientId)
                        .Where(r => id.Contains(r.CamtReportId))
                        .Select(r => new DTO.CamtReport(r.CamtReportId,
                                             r.DateFrom,
                                             r.DateUntil,
                                             r.BankAccountNumber,
                                             r.IBAN,
                                             r.AltIban,
                                             r.Type,
                                             r.Processed,
                                             r.FileId))
                        .ToListAsync(cancellationToken);
            return f;
        }

        public async Task<DTO.CamtReport> Update(DTO.CamtReport camtReport, CancellationToken cancellationToken)
        {
            // Throws if the report does not exist for this client. CamtReportId and ClientId are
            // never changed by the assignments below.
            var dbReport = await _context.CamtReports.SingleAsync(r => r.CamtReportId == camtReport.Id
                                                                    && r.ClientId == _clientContext.ClientId, cancellationToken);
            dbReport.DateFrom = camtReport.DateFrom;
            dbReport.DateUntil = camtReport.DateUntil;
            dbReport.BankAccountNumber = camtReport.BankAccountNumber;
            dbReport.IBAN = camtReport.IBAN;
            dbReport.AltIban = camtReport.AltIban;
            dbReport.FileId = camtReport.FileId;
            dbReport.Processed = camtReport.Processed;
            dbReport.Type = camtReport.Type;
            // The entity is already tracked from the query above. Update marks it and all its
            // properties as modified, so the save writes every column, not just the ones whose
            // values changed.
            _context.Update(dbReport);
            await _context.SaveChangesAsync(cancellationToken);
            return new DTO.CamtReport(dbReport.CamtReportId,
                                          dbReport.DateFrom,
                                          dbReport.DateUntil,
                                          dbReport.BankAccountNumber,
                                          dbReport.IBAN,
                                          dbReport.AltIban,
                                          dbReport.Type,
                                          dbReport.Processed,
                                          dbReport.FileId);
        }

        /// <summary>
        /// If reportIds has any entries, only the id list is applied, and the date range, account
        /// filters and type are ignored. Otherwise the date, account and type filters all apply.
        /// </summary>
        public async Task<IEnumerable<DTO.CamtReport>> GetReports(string bankAcconunt, string IBAN, string altIban, DateTime dateFrom, DateTime dateUntil, int? type, int[] reportIds, CancellationToken cancellationToken)
        {
            var query = _context
                            .CamtReports
                            .Where(r => r.ClientId == _clientContext.ClientId);

            if (reportIds == null || reportIds.Length == 0)
            {
                // Keeps reports whose period overlaps the requested range. For example, a report
                // for 1–31 Jan and a request for 15 Jan–10 Feb match through the first clause. A
                // request lying inside a report's period, or a report inside the request, is
                // caught by one of the other three clauses.
                query = query.Where(r => r.ClientId == _clientContext.ClientId
                                      && ((dateFrom >= r.DateFrom && dateFrom <= r.DateUntil)
                                       || (dateUntil >= r.DateFrom && dateUntil <= r.DateUntil)
                                       || (r.DateFrom >= dateFrom && r.DateFrom <= dateUntil)
                                       || (r.DateUntil >= dateFrom && r.DateUntil <= dateUntil)));

                // Adds no condition when all three account arguments are blank.
                query = FilterByAccountNum(query, bankAcconunt, IBAN, altIban);

                // A null type means reports of every type are returned.
                if (type != null)
                {
                    query = query.Where(r => r.Type == type);
                }
            }
            else
            {
                query = query.Where(r => reportIds.Contains(r.CamtReportId));
            }
            var f = await query
                         .Select(r => new DTO.CamtReport(r.CamtReportId,
                                                             r.DateFrom,
                                                             r.DateUntil,
                                                             r.BankAccountNumber,
                                                             r.IBAN,
                                                             r.AltIban,
                                                             r.Type,
                                                             r.Processed,
                                                             r.FileId))
                         .ToListAsync(cancellationToken);
            return f;
        }

        /// <summary>
        /// Narrows the query to reports whose account number, IBAN or alternative IBAN equals a
        /// supplied non-empty value, combined with OR. A row has to match only one supplied
        /// identifier.
        /// </summary>
        private IQueryable<Data.Model.CamtReport> FilterByAccountNum(IQueryable<Data.Model.CamtReport> query, string bankAccountNum, string IBAN, string altIban)
        {
            // With all three identifiers blank, the query is returned unchanged. A whitespace-only
            // value counts as blank here but passes the IsNullOrEmpty tests inside the predicates,
            // so it is still compared by equality there.
            if (!(string.IsNullOrWhiteSpace(bankAccountNum) && string.IsNullOrWhiteSpace(IBAN) && string.IsNullOrWhiteSpace(altIban)))
            {
                // For example, with account "123", a blank IBAN and alternative IBAN "ALT", the
                // else branch keeps rows whose BankAccountNumber is 123 or whose AltIban is ALT.
                if (string.IsNullOrWhiteSpace(altIban))
                {
                    query = query.Where(r => ((!string.IsNullOrEmpty(bankAccountNum)) && (r.BankAccountNumber == bankAccountNum))
                                                   || ((!string.IsNullOrEmpty(IBAN)) && (r.IBAN == IBAN)));
                }
                else
                {
                    query = query.Where(r => ((!string.IsNullOrEmpty(bankAccountNum)) && (r.BankAccountNumber == bankAccountNum))
                                             || ((!string.IsNullOrEmpty(IBAN)) && (r.IBAN == IBAN))
                                             || ((!string.IsNullOrEmpty(altIban)) && (r.AltIban == altIban)));
                }
            }
            // Returns a composed query that has not been run. GetReports runs it later together
            // with the projection.
            return query;
        }
    }
}
