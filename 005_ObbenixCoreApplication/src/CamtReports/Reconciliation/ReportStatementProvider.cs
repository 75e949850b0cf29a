/*
 * Reads each CAMT report's file from the file server, loads its text as an XML document and hands
 * it to the statement source for parsing. It keeps only statements that belong to the report's
 * bank account and gathers them across all reports. Results follow the order of the reports, then
 * the order of the parsed statements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALVILIX;
using ZALVILIX.camt;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Services.DocumentService;
using Obbenix.Core.Common.DTO;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Server.Domain.CamtReports.DTO;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class ReportStatementProvider : IReportStatementProvider
    {
        private readonly IFileServer _fileServer;
        private readonly ISourceStatementSource _reportStatementSource;
        private readonly IClientInfosProvider _clientInfoProvider;
        public ReportStatementProvider(IFileServer fileServer, ISourceStatementSource reportStatementSource, IClientInfosProvider clientInfosProvider)
        {
            _clientInfoProvider = clientInfosProvider ?? throw new ArgumentNullException(nameof(clientInfosProvider));
            _fileServer = fileServer ?? throw new ArgumentException(nameof(fileServer));
            _reportStatementSource = reportStatementSource ?? throw new ArgumentException(nameof(reportStatementSource));
        }
        public async Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<CamtReport> reports, CamtParsingSettings parsingSetttings, CancellationToken cancellationToken)
        {
            // With no reports the result is an empty list, never null.
            var result = new List<CamtStatement>();
            foreach (var report in reports)
            {
                // The stream and reader are disposed after each report, before the next file is
                // opened.
                using (var stream = await _fileServer.GetFileStreamAsync(report.FileId, cancellationToken))
                using (var reader = new StreamReader(stream, Constant.DEFAULT_FILE_ENCODING))
                {
                    var document = XmlDocumentManager.CreateXmlDocumentManager(await reader.ReadToEndAsync());
                    // A report whose text yields no document is skipped and adds no statements.
                    if (document != null)
                    {
                        var statements = await _reportStatementSource.Parse(report.Id, parsingSetttings, document as ICamtManager, cancellationToken);
                        // A statement stays only if BankAccountHelper.Compare matches its account
                        // number and IBAN against the report's account number, IBAN and alternate
                        // IBAN.
                        statements = statements.Where(s => BankAccountHelper.Compare(s.AccountNumber, s.IBAN, (report.BankAccountNumber, report.IBAN, report.AltIban))).ToArray();
                        result.AddRange(statements);
                    }
                }
            }
            return result;
        }
    }
}
