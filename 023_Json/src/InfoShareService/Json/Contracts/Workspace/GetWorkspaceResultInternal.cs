/*
 * Wraps one WorkspaceContract as GetWorkspaceResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetWorkspaceResultInternal
    {
         public  WorkspaceContract GetWorkspaceResult = default(WorkspaceContract);
    }
}
