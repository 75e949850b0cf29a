/*
 * Contract for loading the content of several Camt reports at once, given their integer ids.
 */
using System.Threading.Tasks;

using System.Threading;
using DTO = Obbenix.Core.Common.DTO;

namespace Obbenix.Core.Application.Queries.CamtReports.ContentList
{
    public interface IContentListQuery
    {
        Task<DTO.CamtReports.ContentListResult> GetContent(int[] reportIds, CancellationToken cancellationToken);
    }
}
