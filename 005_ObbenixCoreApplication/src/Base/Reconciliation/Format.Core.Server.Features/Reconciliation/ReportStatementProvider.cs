/*
 * Loads each CAMT report's file from the file server and reads it as text in the default file
 * encoding. An XML document manager is built from that text, and the statement source parses the
 * statements under the report's id. Statements from all reports are concatenated in report order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Server.DocumentService;
using Obbenix.Core.Server.Domain.CamtReports.DTO;
using ZALVILIX;
using ZALVILIX.camt;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class ReportStatementProvider : IReportStatementProvider
    {
        private readonly IFileServer _fileServer;
        private readonly ISourceStatementSource _reportStatementSource;

        public ReportStatementProvider(IFileServer fileServer, ISourceStatementSource reportStatementSource)
        {
            _fileServer = fileServer ?? throw new ArgumentException(nameof(fileServer));
            _reportStatementSource = reportStatementSource ?? throw new ArgumentException(nameof(reportStatementSource));
        }

        public async Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<CamtReport> reports, CancellationToken cancellationToken)
        {
            var result = new List<CamtStatement>();
            foreach (var report in reports)
            {
                // Stream and reader are disposed at the end of each report, before the next file
                // is opened.
                using (Stream fileStream = await _fileServer.GetFileStreamAsync(report.FileId, cancellationToken))
                using (StreamReader sr = new StreamReader(fileStream, Constant.DEFAULT_FILE_ENCODING))
                {
                    XmlDocumentManager docManager = XmlDocumentManager.CreateXmlDocumentManager(await sr.ReadToEndAsync());
                    // A report whose content yields no manager is skipped and adds no statements.
                    if (docManager != null)
                    {
                        var statements = await _reportStatementSource.Parse(report.Id, docManager as ICamtManager, cancellationToken);
                        result.AddRange(statements);
                    }
                }
            }

            return result;
        }
    }
}
