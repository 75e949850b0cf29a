/*
 * Wraps a single ProcessContract, where GetProcessesResultInternal holds an array.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetProcessResultInternal
    {
         public  ProcessContract GetProcessResult = default(ProcessContract);
    }
}
