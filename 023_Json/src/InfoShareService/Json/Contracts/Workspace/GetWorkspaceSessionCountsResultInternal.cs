/*
 * Wraps one WorkspaceSessionCountsContract as GetWorkspaceSessionCountsResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetWorkspaceSessionCountsResultInternal
    {
         public  WorkspaceSessionCountsContract GetWorkspaceSessionCountsResult = default(WorkspaceSessionCountsContract);
    }
}
