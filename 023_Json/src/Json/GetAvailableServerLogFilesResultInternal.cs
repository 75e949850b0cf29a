/*
 * Holds one LogFileInfoContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAvailableServerLogFilesResultInternal
    {
        public LogFileInfoContract[] GetAvailableServerLogFilesResult;

    }
}
