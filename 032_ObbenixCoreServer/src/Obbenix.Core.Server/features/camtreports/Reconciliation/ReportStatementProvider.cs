/*
 * Loads each report's stored file, reads it as XML and turns it into CAMT statements tagged with
 * that report's id. Reports are handled one after another, and each stream and reader is disposed
 * before the next report opens. Statements from all reports are collected into one list in report
 * order. A report whose XML manager comes back null adds nothing.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    using Obbenix.Core.Common.Reconciliation.Entities;
    using Obbenix.Core.Data.Model;
    using ZALVILIX;
   

    public class ReportStatementProvider : IReportStatementProvider
    {
        private readonly DocumentService.IFileServer _fileServer;

        private readonly ISourceStatementSource _reportStatementSource;

        public ReportStatementProvider(DocumentService.IFileServer fileServer, ISourceStatementSource reportStatementSource)
        {
            // A null argument raises ArgumentException, with the parameter name as its message.
            this._fileServer = fileServer ?? throw new ArgumentException("fileServer");
            this._reportStatementSource = reportStatementSource ?? throw new ArgumentException("reportStatementSource");
        }


        public async Task<IEnumerable<CamtStatement>> GetReportStatements(IEnumerable<CamtReport> reports, CancellationToken cancellationToken)
        {
            List<CamtStatement> result = new List<CamtStatement>();

            foreach (var report in reports)
            {
                using (Stream stream = await this._fileServer.GetFileStreamAsync(report.FileId, cancellationToken))
                using (StreamReader reader = new StreamReader(stream, Constant.DEFAULT_FILE_ENCODING))
                {
                    // The whole file is read into memory as one string before parsing.
                    XmlDocumentManager doc = XmlDocumentManager.CreateXmlDocumentManger(await reader.ReadToEndAsync());

                    if (doc != null)
                    {
                        CamtStatement[] statements =
                            await this._reportStatementSource.Parse
                            (
                                 report.CamtReportId,
                                 doc as ZALVILIX.camt.ICamtManager,
                                 cancellationToken
                            );

                        result.AddRange(statements);
                    }
                }
            }

            return result;
        }

    }
}
