/*
 * Stores and reads CAMT report records for the current client through Entity Framework, converting
 * between the database entity and the domain DTO with AutoMapper. Each read, update and delete
 * filters on the client id from the client context, and Insert stamps that id onto new rows, so a
 * client only ever reaches its own reports. Single-record lookups return null when nothing
 * matches, while Delete and Update throw instead.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Data.Model;
using Obbenix.Core.Server.Domain.CamtReports;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using Obbenix.Core.Server.Infrastructure;
using CamtReport = Obbenix.Core.Server.Domain.CamtReports.DTO.CamtReport;

namespace Obbenix.Core.Data.Repositories
{
    public class CamtReportRepository : ICamtReportRepository
    {
        private readonly ObbenixContext _context;
        /// <summary>
        /// Supplies the ClientId that scopes every query in this class; the lambdas read it when
        /// each query runs.
        /// </summary>
        private readonly IClientContextAccessor _clientContext;
        private readonly IMapper _mapper;

        public CamtReportRepository(ObbenixContext context, IClientContextAccessor clientContext, IMapper mapper)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        public async Task Delete(int id, CancellationToken cancellationToken)
        {
            // SingleAsync throws if the id is missing or belongs to another client, so deleting
            // another client's report fails instead of doing nothing.
            var report = await _context.CamtReports.SingleAsync(r => r.CamtReportId == id && r.ClientId == _clientContext.ClientId, cancellationToken);
            _context.CamtReports.Remove(report);
            await _context.SaveChangesAsync(cancellationToken);
        }

        public async Task<CamtReport> GetById(int id, CancellationToken cancellationToken)
        {
            // Null comes back both when the id does not exist and when it belongs to another
            // client, and callers cannot tell the two apart.
            var report = await _context.CamtReports.SingleOrDefaultAsync(r => r.CamtReportId == id && r.ClientId == _clientContext.ClientId, cancellationToken);
            if (report == null)
            {
                return null;
            }

            return _mapper.Map<CamtReport>(report);
        }

        public async Task<IEnumerable<CamtReport>> GetAll(CancellationToken cancellationToken)
        {
            var reports = await _context.CamtReports.Where(r => r.ClientId == _clientContext.ClientId).ToListAsync(cancellationToken);
            return _mapper.Map<IEnumerable<CamtReport>>(reports);
        }

        public async Task<CamtReport> GetByFileId(string fileId, CancellationToken cancellationToken)
        {
            // SingleOrDefaultAsync throws if two reports of this client share a FileId, so FileId
            // must be unique within a client.
            var report = await _context.CamtReports.SingleOrDefaultAsync(r => r.FileId == fileId && r.ClientId == _clientContext.ClientId, cancellationToken);
            if (report == null)
            {
                return null;
            }

            return _mapper.Map<CamtReport>(report);
        }

        public async Task<CamtReport> Insert(CamtReport camtReport, CancellationToken cancellationToken)
        {
            var report = _mapper.Map<Model.CamtReport>(camtReport);
            // Overwrites whatever client the DTO carried, so a new report always belongs to the
            // caller's client.
            report.ClientId = _clientContext.ClientId;

            await _context.CamtReports.AddAsync(report, cancellationToken);
            await _context.SaveChangesAsync(cancellationToken);

            // Maps from the saved entity rather than returning the input, so values the database
            // fills in during SaveChanges, such as a generated key, reach the caller.
            return _mapper.Map<CamtReport>(report);
        }

        public async Task<IEnumerable<CamtReport>> GetByIds(int[] id, CancellationToken cancellationToken)
        {
            // An empty array yields an empty list, and ids owned by other clients are left out
            // without error.
            var reports = await _context.CamtReports.Where(r => r.ClientId == _clientContext.ClientId && id.Contains(r.CamtReportId)).ToListAsync(cancellationToken);
            return _mapper.Map<IEnumerable<CamtReport>>(reports);
        }

        public async Task<CamtReport> Update(CamtReport camtReport, CancellationToken cancellationToken)
        {
            // Loads the tracked row first so the client check applies and AutoMapper can copy the
            // DTO's members onto it in place.
            var dbReport = await _context.CamtReports.SingleAsync(r => r.CamtReportId == camtReport.Id && r.ClientId == _clientContext.ClientId, cancellationToken);

            _mapper.Map(camtReport, dbReport);

            _context.Update(dbReport);
            await _context.SaveChangesAsync(cancellationToken);
            return _mapper.Map<CamtReport>(dbReport);
        }

        public async Task<IEnumerable<CamtReport>> GetReports(string bankAcconunt, string IBAN, DateTime dateFrom, DateTime dateUntil, int? type, int[] reportIds, CancellationToken cancellationToken)
        {
            IQueryable<Model.CamtReport> reports = _context.CamtReports.Where(r => r.ClientId == _clientContext.ClientId);

            if (reportIds != null && reportIds.Length > 0)
            {
                // Explicit ids replace every other filter, so dates, account, IBAN and type are
                // all ignored in this branch.
                reports = reports.Where(r => reportIds.Contains(r.CamtReportId));
            }
            else
            {
                // Keeps reports whose period overlaps the requested range. For a range of 1–31
                // March, a report from 15 Feb to 10 Mar matches because dateFrom lies inside it,
                // one from 5 to 20 Mar matches because its DateFrom lies inside the range, and one
                // from 1 Jan to 28 Feb is dropped.
                reports = reports.Where(r => r.ClientId == _clientContext.ClientId &&
                              ((dateFrom >= r.DateFrom && dateFrom <= r.DateUntil) ||
                              (dateUntil >= r.DateFrom && dateUntil <= r.DateUntil) ||
                              (r.DateFrom >= dateFrom && r.DateFrom <= dateUntil) ||
                              (r.DateUntil >= dateFrom && r.DateUntil <= dateUntil)));

                if (!string.IsNullOrWhiteSpace(bankAcconunt) || !string.IsNullOrWhiteSpace(IBAN))
                {
                    // A report passes if it matches either non-blank value, and a blank argument
                    // never matches, so giving only an IBAN filters on IBAN alone.
                    reports = reports.Where(r => (!string.IsNullOrWhiteSpace(bankAcconunt) && r.BankAccountNumber == bankAcconunt) || (!string.IsNullOrWhiteSpace(IBAN) && r.IBAN == IBAN));
                }

                if (type.HasValue)
                {
                    reports = reports.Where(r => r.Type == type);
                }
            }

            var results = await reports.ToListAsync(cancellationToken);
            return _mapper.Map<IEnumerable<CamtReport>>(results);
        }
    }
}
