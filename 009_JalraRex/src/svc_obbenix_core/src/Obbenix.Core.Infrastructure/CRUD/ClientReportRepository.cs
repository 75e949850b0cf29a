/*
 * Stores and reads reports for the current client, matching report rows against the client ID from
 * the injected accessor and reading or writing the body in the accessor's report language. Each
 * report is a Reports row plus one ReportBody row per language, joined on report ID and language
 * ID. A FiscalYearFID of -1 marks a report not tied to any fiscal year; otherwise it holds the
 * accessor's current fiscal year. Save writes names and flags but keeps existing file bytes, while
 * GetReportFile and SaveReportFile read and replace those bytes on their own.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Services.Reports;
using Obbenix.Core.Application.Services.Reports.DTO;

namespace Obbenix.Core.Infrastructure.CRUD
{
    public class ClientReportRepository : IReportRepository
    {
        readonly ObbenixContext _context;
        readonly IClientContextAccessor _clientContext;

        public ClientReportRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        /// <summary>
        /// Only reports flagged client-dependent are accepted for saving through this repository.
        /// </summary>
        public bool CanSave(Report report)
        {
            return report.ClientDependent;
        }

        public async Task Delete(Guid id, CancellationToken cancellationToken)
        {
            // The client filter makes a report owned by another client look absent, so the call
            // then does nothing.
            var report = await _context.Reports.SingleOrDefaultAsync(
                r => r.ReportID == id && r.ClientFID == _clientContext.ClientId, cancellationToken);
            if (report != null)
            {
                // Body rows in every language are removed, not just the current one, so no body is
                // left pointing at the deleted report.
                var bodyList = await _context.ReportBody.Where(rb => rb.ReportFID == id).ToListAsync(cancellationToken);
                if (bodyList.Count > 0)
                {
                    _context.ReportBody.RemoveRange(bodyList);
                }
                _context.Reports.Remove(report);
                _context.SaveChanges();
            }
        }

        public Task<Report> Get(Guid id, CancellationToken cancellationToken)
        {
            // The inner join drops a report that has no body in the current language, so the
            // result is then null. The fifth constructor argument is true exactly when
            // FiscalYearFID is not -1.
            return _context.Reports.Where(report => report.ReportID == id && report.ClientFID == _clientContext.ClientId).Join(_context.ReportBody,
                    report => new {reportId = report.ReportID, repLanguage = _clientContext.ReportLanguageId},
                    reportBody => new {reportId = reportBody.ReportFID, repLanguage = reportBody.RepLanguageFID},
                    (report, reportBody) => new Report(report.ReportID, reportBody.Name, report.ReportType, true,
                        report.FiscalYearFID != -1, reportBody.IsWithoutFrames, reportBody.IsShowProperties))
                .AsNoTracking()
                .SingleOrDefaultAsync(cancellationToken).ContinueWith(t => t.Result,
                    TaskContinuationOptions.ExecuteSynchronously);
        }

        public Task<IList<Report>> GetAll(CancellationToken cancellationToken)
        {
            // Reports of the current fiscal year and those stored with -1 are both listed; for
            // example, with fiscal year 7, rows with 7 or -1 appear, rows with 6 do not.
            return _context.Reports.Where(report => report.ClientFID == _clientContext.ClientId)
                .Where(report => report.FiscalYearFID == _clientContext.FiscalYearId || report.FiscalYearFID == -1)
                .Join(_context.ReportBody,
                    report => new
                    {
                        reportId = report.ReportID,
                        repLanguage = _clientContext.ReportLanguageId
                    },
                    reportBody => new {reportId = reportBody.ReportFID, repLanguage = reportBody.RepLanguageFID},
                    (report, reportBody) => new Report(report.ReportID, reportBody.Name, report.ReportType, true,
                        report.FiscalYearFID != -1, reportBody.IsWithoutFrames, reportBody.IsShowProperties))
                .AsNoTracking()
                .ToListAsync(cancellationToken).ContinueWith<IList<Report>>(t => t.Result,
                    TaskContinuationOptions.ExecuteSynchronously);
        }

        public async Task<byte[]> GetReportFile(Guid reportId, CancellationToken cancellationToken)
        {
            // The Any subquery limits the lookup to bodies whose report belongs to the current
            // client; a missing body in the current language gives null.
            var reportBody = await _context.ReportBody.SingleOrDefaultAsync(
                    rb => rb.ReportFID == reportId && rb.RepLanguageFID == _clientContext.ReportLanguageId &&
                          _context.Reports.Any(r => r.ReportID == rb.ReportFID && r.ClientFID == _clientContext.ClientId),
                    cancellationToken)
                .ConfigureAwait(false);
            return reportBody?.Reportbody;
        }

        public async Task Save(Report report, CancellationToken cancellationToken)
        {
            var obbenixReport = await _context.Reports.SingleOrDefaultAsync(
                r => r.ReportID == report.Id && r.ClientFID == _clientContext.ClientId, cancellationToken);
            // An unknown ID, or one belonging to another client, leads to a new report row being
            // added under the current client.
            if (obbenixReport == null)
            {
                obbenixReport = new Infrastructure.Model.Report();
                _context.Entry(obbenixReport).State = EntityState.Added;
            }
            else
            {
                _context.Entry(obbenixReport).State = EntityState.Modified;
            }

            obbenixReport.ClientFID = _clientContext.ClientId;
            // A report that is not fiscal-year dependent is stored with -1, which GetAll shows
            // under every fiscal year.
            if (report.FiscalYearDependent)
            {
                obbenixReport.FiscalYearFID = _clientContext.FiscalYearId;
            }
            else
            {
                obbenixReport.FiscalYearFID = -1;
            }

            obbenixReport.ReportID = report.Id;
            obbenixReport.ReportType = report.ReportType;

            // Only the body for the current language is touched; bodies in other languages keep
            // their own names and flags.
            var reportBody = await _context.ReportBody.SingleOrDefaultAsync(
                rb => rb.ReportFID == report.Id && rb.RepLanguageFID == _clientContext.ReportLanguageId,
                cancellationToken);
            if (reportBody == null)
            {
                reportBody = new Infrastructure.Model.ReportBody();
                _context.Entry(reportBody).State = EntityState.Added;
            }
            else
            {
                _context.Entry(reportBody).State = EntityState.Modified;
            }

            reportBody.Name = report.Name;
            reportBody.RepLanguageFID = _clientContext.ReportLanguageId;
            // Existing file bytes are kept; a new body starts with an empty array until
            // SaveReportFile stores the file.
            reportBody.Reportbody = reportBody.Reportbody ?? new byte[] {};
            reportBody.IsShowProperties = report.ShowProperties;
            reportBody.IsWithoutFrames = report.WithoutFrame;
            reportBody.ReportFID = report.Id;
            _context.SaveChanges();
        }

        public async Task SaveReportFile(Guid reportId, byte[] bytes, CancellationToken cancellationToken)
        {
            var reportBody = await _context.ReportBody.SingleOrDefaultAsync(
                rb => rb.ReportFID == reportId && rb.RepLanguageFID == _clientContext.ReportLanguageId &&
                      _context.Reports.Any(r => r.ReportID == rb.ReportFID && r.ClientFID == _clientContext.ClientId),
                cancellationToken);
            // When no body of the current client's report exists in the current language, the
            // bytes are not stored.
            if (reportBody != null)
            {
                reportBody.Reportbody = bytes;
                _context.Entry(reportBody).State = EntityState.Modified;
            }

            _context.SaveChanges();
        }
    }
}
