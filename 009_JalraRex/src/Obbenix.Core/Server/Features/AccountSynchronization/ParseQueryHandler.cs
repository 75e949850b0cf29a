/*
 * Answers a ParseQuery by passing the account code, template, file name and raw file data to the
 * injected file parse query, and returns its ParsingResult as is.
 */
using MediatR;
using Obbenix.Core.Application.Queries.AccountSynchronization.ParseFile;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Messages.Accounting.Synchronization;

using System;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Server.Features.AccountSynchronization
{
    public class ParseQueryHandler : IRequestHandler<ParseQuery, ParsingResult>
    {
        private readonly IParseFileQuery _parseQuery;

        public ParseQueryHandler(IParseFileQuery parseQuery)
        {
            // A null parse query throws ArgumentNullException when the handler is built, not when
            // a request arrives.
            _parseQuery = parseQuery ?? throw new ArgumentNullException(nameof(parseQuery));
        }

        public Task<ParsingResult> Handle(ParseQuery request, CancellationToken cancellationToken)
        {
            return _parseQuery.Parse(request.AccountCode, request.Template, request.FileName, 
                request.FileData, cancellationToken);
        }
    }
}
