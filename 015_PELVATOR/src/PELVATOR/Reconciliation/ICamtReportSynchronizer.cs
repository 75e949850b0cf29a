/*
 * Declares two synchronization entry points, one taking an optional date range and one a file
 * name, each with an auto-confirm flag and cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PelvaTor.Reconciliation
{
    public interface ICamtReportSynchronizer
    {
        Task<bool> SynchronizeFromBank(DateTime? dateFrom, DateTime? dateTo, bool autoConfirm, CancellationToken token);
        Task<string> SynchronizeFromFile(string fileName, bool autoConfirm, CancellationToken token);
    }
}
