/*
 * Holds a single ProcessContract field, which is null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class ForwardTaskResultInternal
    {
        public ProcessContract ForwardTaskResult;

    }
}
