/*
 * Parses one CAMT statement given as an XML string and reconciles the parsed statements. The
 * string is wrapped in an XmlDocumentManager, and the statement source turns it into CamtStatement
 * objects using the caller's parsing settings. The reconciliator then compares them against a
 * FakeTargetStatementSource. The method returns null when no document manager could be created,
 * instead of throwing.
 */
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;
using ZALVILIX;
using ZALVILIX.camt;
using Obbenix.Core.Application.Providers.ClientInfos;

namespace Obbenix.Core.Application.Queries.CamtReports.Parse
{
    /// <summary>
    /// See <see cref="IParseReportQuery"/>
    /// </summary>
    public class ParseReportQuery : IParseReportQuery
    {
        /// <summary>
        /// Turns a CAMT document into source statements.
        /// </summary>
        private readonly ISourceStatementSource _reportStatementSource;

        /// <summary>
        /// Compares source statements against a target statement source and produces compare
        /// results.
        /// </summary>
        private readonly IReportReconciliator _reportReconciliator;

        private readonly IClientInfosProvider _clientInfoProvider;

        /// <summary>
        /// Creates <see cref="ParseReportQuery"/>
        /// </summary>
        /// <param name="reportReconciliator"></param>
        /// <param name="reportStatementSource"></param>
        public ParseReportQuery(IReportReconciliator reportReconciliator, ISourceStatementSource reportStatementSource, IClientInfosProvider clientInfosProvider)
        {
            _clientInfoProvider = clientInfosProvider ?? throw new ArgumentNullException(nameof(clientInfosProvider));
            _reportReconciliator = reportReconciliator ?? throw new ArgumentNullException(nameof(reportReconciliator));
            _reportStatementSource = reportStatementSource ?? throw new ArgumentNullException(nameof(reportStatementSource));
        }

        public async Task<StatementCompareResult[]> ParseReport(string statement, CamtParsingSettings parsingSetttings, CancellationToken cancellationToken)
        {
            XmlDocumentManager xmlDocument = XmlDocumentManager.CreateXmlDocumentManager(statement);
            // A null manager yields a null result, so callers must handle null as well as an
            // array.
            if(xmlDocument != null)
            {
                // The document manager is passed on as an ICamtManager.
                CamtStatement[] sourceStatements = await _reportStatementSource.Parse(-1, parsingSetttings, xmlDocument as ICamtManager, cancellationToken);

                // Reconciliation here runs against a FakeTargetStatementSource.
                // ReportReconciliationListQuery passes its injected target source at this point
                // instead.
                return await _reportReconciliator.Reconcile(sourceStatements, new FakeTargetStatementSource(), cancellationToken);
            }
            else
            {
                return null;
            }
        }
    }
}
