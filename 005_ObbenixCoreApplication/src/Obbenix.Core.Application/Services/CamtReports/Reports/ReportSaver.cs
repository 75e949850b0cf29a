/*
 * Parses a CAMT-style XML document, stores its raw text through the file server, and records one
 * database report per statement or notification whose account matches a known bank account. Save
 * builds a document manager from the content, GetReports turns it into CamtReport objects with
 * date ranges, and each report is then matched to a bank account, checked for duplicates, inserted
 * and optionally auto-processed. The returned array holds the ids of reports that were newly
 * inserted or already existed, in document order. Reports with no matching bank account contribute
 * no id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Application.Services.DocumentService;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using ZALVILIX;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reports
{
    public class ReportSaver : IReportSaver
    {
        private readonly IFileServer _fileServer;
        private readonly ILogger<ReportSaver> _logger;
        private readonly IReportAutoprocessor _reportAutoProcessor;
        private readonly IBankAccountSelector _bankAccountSelector;
        private readonly ICamtReportRepository _repository;

        public ReportSaver(IFileServer fileServer, IReportAutoprocessor reportAutoProcessor, IBankAccountSelector bankAccountSelector, ICamtReportRepository repository, ILogger<ReportSaver> logger)
        {
            // Each dependency is required, so a missing registration fails when the object is
            // built rather than partway through a save.
            _fileServer = fileServer ?? throw new ArgumentNullException("fileServer");
            _logger = logger ?? throw new ArgumentNullException("logger");
            _repository = repository ?? throw new ArgumentNullException("repository");
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException("bankAccountSelector");
            _reportAutoProcessor = reportAutoProcessor ?? throw new ArgumentNullException("reportAutoProcessor");
        }

        /// <summary>
        /// Returns an empty array rather than throwing when the document type is not recognised or
        /// yields no reports, so callers cannot tell those two cases apart from a document whose
        /// accounts all failed to match.
        /// </summary>
        public async Task<int[]> Save(string content, bool autoProcess, CamtParsingSettings camtParsingSettings, CancellationToken cancellationToken)
        {
            // Empty or whitespace-only content is rejected with an ArgumentException before any
            // parsing happens.
            if (string.IsNullOrWhiteSpace(content))
            {
                throw new ArgumentException("content");
            }

            XmlDocumentManager documentManager = XmlDocumentManager.CreateXmlDocumentManager(content);
            // A null manager means the factory did not recognise the XML.
            if (documentManager == default(XmlDocumentManager))
            {
                _logger.LogInformation("Unknown document type", Array.Empty<object>());
                return Array.Empty<int>();
            }

            CamtReport[] camtReports = GetReports(documentManager);
            if (camtReports.Length == 0)
            {
                _logger.LogInformation("Unknown document type", Array.Empty<object>());
                return Array.Empty<int>();
            }

            var reportIds = new System.Collections.Generic.List<int>();
            foreach (var camtReport in camtReports)
            {
                // The report may carry only one of account number or IBAN; the selector receives
                // both and may return several accounts, of which only the first is used below.
                var linkedBankAccounts = await _bankAccountSelector.GetBankAccount(camtReport.BankAccountNumber, camtReport.IBAN, cancellationToken);

                // Unmatched reports are skipped without touching storage, so they leave no file
                // and no id in the result.
                if (linkedBankAccounts.Count == 0)
                {
                    _logger.LogInformation("Camt report was ignored because there is no bank account with such account number or iban: {0}", string.IsNullOrWhiteSpace(camtReport.BankAccountNumber) ? camtReport.IBAN : camtReport.BankAccountNumber);
                    continue;
                }

                _logger.LogInformation("-----------------------------", Array.Empty<object>());
                _logger.LogInformation("Parsed report. Account Number: " + camtReport.BankAccountNumber + ", IBAN: " + camtReport.IBAN, Array.Empty<object>());
                _logger.LogInformation(string.Format("Report type: {0}", documentManager.GetType()), Array.Empty<object>());
                _logger.LogInformation(string.Format("Date From: {0}", camtReport.DateFrom), Array.Empty<object>());
                _logger.LogInformation(string.Format("Date Until: {0}", camtReport.DateUntil), Array.Empty<object>());
                _logger.LogInformation("-----------------------------", Array.Empty<object>());

                string fileId;
                // The whole document, not just this report, is stored, and this happens once per
                // matched report inside the loop; a document with two matched statements therefore
                // calls the file server twice.
                using (MemoryStream ms = new MemoryStream(Constant.DEFAULT_FILE_ENCODING.GetBytes(content)))
                {
                    fileId = await _fileServer.SaveFromStreamAsync(ms, cancellationToken);
                }

                // The lookup pairs the file id with the first matched account, so an existing row
                // returns its id and skips both insertion and auto-processing.
                var report = await _repository.GetByFileIdAndAccountNumbers(fileId, linkedBankAccounts[0].AccountNum, linkedBankAccounts[0].IBAN, linkedBankAccounts[0].AltIban, cancellationToken);
                if (report != null)
                {
                    _logger.LogInformation("Report already exists in DB", Array.Empty<object>());
                    reportIds.Add(report.Id);
                    continue;
                }

                camtReport.FileId = fileId;
                // Account fields are overwritten with the bank account's own values, so the saved
                // row matches the account record even when the document gave only an IBAN or only
                // a number.
                camtReport.IBAN = linkedBankAccounts[0].IBAN;
                camtReport.BankAccountNumber = linkedBankAccounts[0].AccountNum;
                camtReport.AltIban = linkedBankAccounts[0].AltIban;

                _logger.LogInformation("Save report to db", Array.Empty<object>());
                var savedCamtReport = await _repository.Insert(camtReport, cancellationToken);

                if (autoProcess)
                {
                    try
                    {
                        await _reportAutoProcessor.Process(new[] { savedCamtReport }, null, null, null, camtParsingSettings, cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        // Auto-processing failures are logged and swallowed, so the report stays
                        // inserted and its id is still returned.
                        _logger.LogError(ex, "Autoprocessing were not successfull. Exception is ignored ", Array.Empty<object>());
                    }
                }
                
                reportIds.Add(savedCamtReport.Id);
            }

            return reportIds.ToArray();
        }

        /// <summary>
        /// Same as the main overload but passes null parsing settings to the auto-processor.
        /// </summary>
        public Task<int[]> Save(string content, bool autoProcess, CancellationToken cancellationToken)
        {
            return Save(content, autoProcess, null, cancellationToken);
        }

        /// <summary>
        /// Builds one CamtReport per statement (type 1) or per notification (type 2); any other
        /// manager yields an empty array, which Save reports as an unknown document type.
        /// </summary>
        private CamtReport[] GetReports(DocumentManager documentManager)
        {
            if ((documentManager is camt_053_001Manager) || documentManager.GetType().IsSubclassOf(typeof(camt_053_001Manager)))
            {
                camt_053_001Manager camt_053_001Manager = documentManager as camt_053_001Manager;

                return camt_053_001Manager.Statements.Select((ZALVILIX.camt_053_001.Statement s) =>
                {
                    // The period spans every booking date, value date and balance date. Example:
                    // bookings on days 3 and 5, a value date on day 4 and a balance on day 1 give
                    // DateFrom day 1 and DateUntil day 5.
                    IEnumerable<DateTime> source = s.Entries.Select((ZALVILIX.camt.Entry e) =>
                        e.BookingDate).Union(s.Entries.Select((ZALVILIX.camt.Entry e) => e.ValueDate)).Union(s.Balances.Select((ZALVILIX.camt_053_001.Balance b) => b.Date));

                    return new CamtReport(
                        source.Min<DateTime>(),
                        source.Max<DateTime>(),
                        s.AccounId, s.IBAN,
                        string.Empty,
                        1,
                        false,
                        string.Empty);
                }).ToArray();
            }

            if ((documentManager is camt_054_001Manager) || documentManager.GetType().IsSubclassOf(typeof(camt_054_001Manager)))
            {
                camt_054_001Manager camt_054_001Manager = documentManager as camt_054_001Manager;
                // Notifications have no balances, so their period comes only from entry booking
                // and value dates.
                return (from n in camt_054_001Manager.Notifications
                        let values = n.Entries.Select((ZALVILIX.camt.Entry e) => e.BookingDate).Union(n.Entries.Select((ZALVILIX.camt.Entry e) => e.ValueDate))
                        select new CamtReport(values.Min(), values.Max(), n.AccounId, n.IBAN, string.Empty, 2, false, string.Empty)).ToArray();
            }

            return Array.Empty<CamtReport>();
        }
    }
}
