/*
 * Declares an asynchronous source that yields an access token string.
 */
using System.Threading.Tasks;

namespace JalraRex.Action.DMS.FileProxy.SharePoint.Pnp.TokenSources
{
    internal interface ITokenSource
    {
        Task<string> GetAccessToken();
    }
}
