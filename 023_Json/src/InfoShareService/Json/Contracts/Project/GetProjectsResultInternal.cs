/*
 * Wraps one ProjectsResultContract as GetProjectsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetProjectsResultInternal
    {
         public  ProjectsResultContract GetProjectsResult = default(ProjectsResultContract);
    }
}
