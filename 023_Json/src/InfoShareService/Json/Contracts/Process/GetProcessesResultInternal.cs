/*
 * Holds an array of ProcessContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetProcessesResultInternal
    {
         public  ProcessContract[] GetProcessesResult = default(ProcessContract[]);
    }
}
