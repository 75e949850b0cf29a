/*
 * Contract for posting system information asynchronously, with cancellation, and for reading it
 * synchronously as customer license data.
 */
using System.Threading;
using System.Threading.Tasks;
using MelroVik.Client.Services.CustomerLicense.DTO;

namespace Obbenix.Core.Common.OnlineServices.SystemInfo
{
    public interface ISystemInfoService
    {
        Task PostSystemInfo(CancellationToken token);
        CustomerLicenseInfo GetSystemInfo();
    }
}
