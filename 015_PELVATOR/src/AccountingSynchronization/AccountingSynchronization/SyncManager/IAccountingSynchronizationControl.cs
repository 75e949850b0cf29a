using System.Threading.Tasks;
using PelvaTor.Services;

namespace AccountingSynchronization
{
    public interface IAccountingSynchronizationControl
    {
        ICamtReportRepository CamtReportRepository { get; set; }
        
        string AccountCode { get; set; }

        string FilePath { get; set; }

        Task SyncFromFile();
    }
}
