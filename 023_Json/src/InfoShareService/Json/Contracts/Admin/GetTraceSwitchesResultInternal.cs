/*
 * Wraps an array of TraceSwitchConfigContract, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTraceSwitchesResultInternal
    {
         public  TraceSwitchConfigContract[] GetTraceSwitchesResult = default(TraceSwitchConfigContract[]);
    }
}
