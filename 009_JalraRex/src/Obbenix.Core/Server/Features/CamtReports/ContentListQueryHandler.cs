/*
 * Returns the content of the CAMT reports whose ids the request lists, as the injected content
 * list query produces it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Obbenix.Core.Application.Queries.CamtReports.ContentList;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Messages.CamtReports;
using ContentListQuery = Obbenix.Core.Messages.CamtReports.ContentListQuery;

namespace Obbenix.Core.Server.Features.CamtReports
{
    public class ContentListQueryHandler : IRequestHandler<ContentListQuery, ContentListResult>
    {
        private readonly IContentListQuery _contentListQuery;

        public ContentListQueryHandler(IContentListQuery contentListQuery)
        {
            // Throws ArgumentNullException at construction when no content list query is injected.
            _contentListQuery =
                contentListQuery ?? throw new ArgumentNullException(nameof(contentListQuery));
        }

        public async Task<ContentListResult> Handle(ContentListQuery request, CancellationToken cancellationToken)
        {
            // Only ReportIds is read from the request.
            return await _contentListQuery.GetContent(request.ReportIds, cancellationToken);
        }
    }
}
