using System.Threading;
using System.Threading.Tasks;

namespace MelroVik.Client.Config
{
    public interface IConfigProvider
    {
        Task<string> GetAccessToken(CancellationToken cancellationToken);
        void ResetConfig();
    }
}
