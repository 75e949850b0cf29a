/*
 * Declares fetching the text content of several reports by id in one asynchronous, cancellable
 * call.
 */
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.CamtReports;

namespace Obbenix.Core.Application.Queries.CamtReport.ContentList
{
    public interface IContentListQuery
    {
        Task<ContentListResult> GetContent(int[] reportIds, CancellationToken cancellationToken);
    }
}
