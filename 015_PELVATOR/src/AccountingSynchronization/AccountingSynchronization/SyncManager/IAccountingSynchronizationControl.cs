/*
 * Contract for a control that runs an asynchronous sync from a file, configured through a
 * repository, an account code and a file path.
 */
using System.Threading.Tasks;
using PelvaTor.Reconciliation;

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
