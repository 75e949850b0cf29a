/*
 * Takes the text of a camt XML report and parses it through XmlDocumentManager. GetReport turns a
 * camt.053 statement or a camt.054 notification into a CamtReport with an account, IBAN and date
 * range. Save looks up the matching bank accounts and stores the raw text through IFileServer. It
 * stops if a report with that file id already exists, otherwise it inserts the report and can
 * optionally hand it to the autoprocessor. Save returns null without inserting when the document
 * type is unknown, no bank account matches, or the file id is already registered.
 */
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Server.DocumentService;
using Obbenix.Core.Server.Domain.CamtReports;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using ZALVILIX;
using ZALVILIX.camt_053_001;
using ZALVILIX.camt;
using Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess;

namespace Obbenix.Core.Server.Features.CamtReports.Reports
{
    using Core.Server.Features.CamtReports.Reconciliation;

    public class ReportSaver : IReportSaver
    {
        private readonly IFileServer _fileServer;

        private readonly ILogger<ReportSaver> _logger;

        private readonly IReportAutoprocessor _reportAutoProcessor;

        private readonly IBankAccountSelector _bankAccountSelector;

        private readonly ICamtReportRepository _repository;

        public ReportSaver(IFileServer fileServer, IReportAutoprocessor reportAutoProcessor, IBankAccountSelector bankAccountSelector, ICamtReportRepository repository, ILogger<ReportSaver> logger)
        {
            _fileServer = fileServer ?? throw new ArgumentNullException(nameof(fileServer));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException(nameof(bankAccountSelector));
            _reportAutoProcessor = reportAutoProcessor ?? throw new ArgumentNullException(nameof(reportAutoProcessor));
        }

        /// <summary>
        /// Returns the new report's Id, or null on each skip path; a whitespace-only or empty
        /// content throws ArgumentException.
        /// </summary>
        public async Task<int?> Save(string content, bool autoProcess, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(content))
                throw new ArgumentException(nameof(content));

            var documentManager = XmlDocumentManager.CreateXmlDocumentManager(content);

            if (documentManager == null)
            {
                _logger.LogInformation($"Unknown document type");
                return null;
            }

            int entriesCount;
            // Yields null for any manager that is neither camt.053 nor camt.054, which leads to
            // the second "Unknown document type" exit.
            var camtReport = GetReport(documentManager, out entriesCount);

            if (camtReport == null)
            {
                _logger.LogInformation($"Unknown document type");
                return null;
            }

            // The lookup uses the account number and IBAN taken from the report itself. An empty
            // result ends the save before anything is stored.
            var linkedBankAccounts = await _bankAccountSelector.GetBankAccount(
                camtReport.BankAccountNumber, 
                camtReport.IBAN, 
                cancellationToken);

            if (linkedBankAccounts.Count == 0)
            {
                _logger.LogInformation(
                    "Camt report was ignored because there is no bank account with such account number or iban: {0}",
                    String.IsNullOrWhiteSpace(camtReport.BankAccountNumber) ? camtReport.IBAN : camtReport.BankAccountNumber);
                return null;
            }

            _logger.LogInformation("-----------------------------");
            _logger.LogInformation("Save report. Account Number: " + camtReport.BankAccountNumber + ", IBAN: " +
                                   camtReport.IBAN);
            _logger.LogInformation($"Report type: {documentManager.GetType()}");
            _logger.LogInformation($"Date From: {camtReport.DateFrom}");
            _logger.LogInformation($"Date Until: {camtReport.DateUntil}");
            _logger.LogInformation($"Entries count: {entriesCount}");
            _logger.LogInformation("-----------------------------");

            string fileId;
            // The content is encoded with Constant.DEFAULT_FILE_ENCODING, so the stored bytes, and
            // therefore the file id, depend on that encoding.
            using (var ms = new MemoryStream(Constant.DEFAULT_FILE_ENCODING.GetBytes(content)))
            {
                fileId = await _fileServer.SaveFromStreamAsync(ms, cancellationToken);
            }

            // The file is already saved at this point. With FileServer the id is a hash of the
            // bytes, so sending identical content again yields the same id and is caught here as a
            // duplicate.
            if (await _repository.GetByFileId(fileId, cancellationToken) != null)
            {
                _logger.LogInformation("Report already exists in DB");
                return null;
            }
            camtReport.FileId = fileId;
            // The parsed account number and IBAN are replaced by those of the first linked
            // account, so the stored report uses the account record's values.
            camtReport.IBAN = linkedBankAccounts[0].IBAN;
            camtReport.BankAccountNumber = linkedBankAccounts[0].AccountNum;

            camtReport = await _repository.Insert(camtReport, cancellationToken);

            // Autoprocessing runs after the insert and inside a catch-all. A failure there is only
            // logged, and the saved report's Id is still returned.
            if (autoProcess)
            {
                try
                {
                    await _reportAutoProcessor.Process(new[] {camtReport}, null, null, cancellationToken);
                }
                catch (Exception e)
                {
                    _logger.LogError(e, $"Autoprocessing were not successfull. Exception is ignored ");
                }
            }

            return camtReport.Id;
        }

        /// <summary>
        /// Fills entriesCount from BLevelItems and reads only the first statement or notification.
        /// For any other manager it returns null and leaves entriesCount at 0.
        /// </summary>
        private CamtReport GetReport(DocumentManager documentManager, out int entriesCount)
        {
            CamtReport result = null;
            entriesCount = 0;
            if (documentManager is camt_053_001Manager ||
                documentManager.GetType().IsSubclassOf(typeof(camt_053_001Manager)))
            {
                var statement = (camt_053_001Manager)documentManager;
                entriesCount = statement.BLevelItems.Count;
                // Uses the first and last balance dates and takes their Min and Max, so the order
                // does not matter. Balances dated day 2 then day 1 give DateFrom day 1 and
                // DateUntil day 2.
                DateTime[] dates = {
                    statement.Statements[0].Balances.First().Date,
                    statement.Statements[0].Balances.Last().Date,
                    };

                result = new CamtReport()
                {
                    BankAccountNumber = statement.Statements[0].AccounId,
                    IBAN = statement.Statements[0].IBAN,
                    DateFrom = dates.Min(),
                    DateUntil = dates.Max(),
                    Type = CamtReportType.Daily
                };
            }
            else if (documentManager is camt_054_001Manager ||
                documentManager.GetType().IsSubclassOf(typeof(camt_054_001Manager)))
            {
                var notification = (camt_054_001Manager)documentManager;
                entriesCount = notification.BLevelItems.Count;
                // The range spans the earliest to the latest BookingDate across all entries of the
                // first notification.
                result = new CamtReport()
                {
                    BankAccountNumber = notification.Notifications[0].AccounId,
                    IBAN = notification.Notifications[0].IBAN,
                    DateFrom = notification.Notifications[0].Entries.Min(e => e.BookingDate),
                    DateUntil = notification.Notifications[0].Entries.Max(e => e.BookingDate),
                    Type = CamtReportType.Notification
                };
            }

            return result;
        }
    }
}
