/*
 * Parses a statement with the given parsing settings through the injected report parse query, and
 * returns the resulting array of statement compare results unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.CamtReports.Parse;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Messages.CamtReports;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class ParseQueryHandler : IRequestHandler<ParseQuery, StatementCompareResult[]>
    {
        private readonly IParseReportQuery _parseReportQuery;

        public ParseQueryHandler(IParseReportQuery parseReportQuery)
        {
            // Construction fails with ArgumentNullException when no parse query is injected.
            _parseReportQuery = parseReportQuery ??
                                throw new ArgumentNullException(nameof(parseReportQuery));
        }

        public Task<StatementCompareResult[]> Handle(ParseQuery request, CancellationToken cancellationToken)
        {
            return _parseReportQuery.ParseReport(request.Statement, request.ParsingSettings, cancellationToken);
        }
    }
}
